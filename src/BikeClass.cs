/*
 * Describes one bike's stats and builds the fixed roster that Game1.LoadContent stores in
 * _BikeSet, where each bike's index in the array matches its texture id.
 */
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // One bike of the bike select; its values are on the scale of the star bars there.
    public class BikeClass
    {
        public int _TextureId;
        public int _Tokens_Req;
        public float _Acceleration;
        public float _Top_Speed;
        public float _Handling;
        public float _Boost_Length;
        public float _Boost_Power;
        public float _Breaking;
        public float _Grip;

        /// <summary>
        /// Each argument goes into the matching field in parameter order, so BuildBikeSet's rows
        /// read: texture id, tokens required, acceleration, top speed, handling, boost length,
        /// boost power, breaking, grip.
        /// </summary>
        public BikeClass(int textureid, int tokensreq, float acceleration, float topspeed, float handling, float boostlength, float boostpower, float breaking, float grip)
        {
            _TextureId = textureid;
            _Tokens_Req = tokensreq;
            _Acceleration = acceleration;
            _Top_Speed = topspeed;
            _Handling = handling;
            _Boost_Length = boostlength;
            _Boost_Power = boostpower;
            _Breaking = breaking;
            _Grip = grip;
        }

        public static BikeClass[] BuildBikeSet()
        {
            // Five bikes costing 0, 1, 5, 10 and 15 tokens. The first has a boost length of 0, and
            // each later bike has equal or higher values in every stat.
            return new BikeClass[]
            {
                new BikeClass(0, 0, 800000, 90, 16000, 0, 1, 1, 10),
                new BikeClass(1, 1, 900000, 100, 18000, 1200, 1.3f, 1, 10),
                new BikeClass(2, 5, 1000000, 115, 19000, 1800, 1.4f, 1.1f, 11),
                new BikeClass(3, 10, 1100000, 130, 20000, 2400, 1.5f, 1.2f, 12),
                new BikeClass(4, 15, 1150000, 145, 22000, 3000, 1.6f, 1.3f, 13)
            };
        }
    }
}
