// Stand-in for Microsoft.Devices.Sensors.Accelerometer, the phone's tilt sensor as MonoGame's Android build
// served it. There is no such device here: the reading is that of a phone lying level unless a test sets it.
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    public struct AccelerometerReading
    {
        public Vector3 Acceleration;
    }

    public class Accelerometer
    {
        public AccelerometerReading CurrentValue = new AccelerometerReading { Acceleration = new Vector3(0, 0, -1) };

        public void Start() { }
    }
}
