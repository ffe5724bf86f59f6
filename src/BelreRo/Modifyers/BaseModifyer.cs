using System;
using Microsoft.Xna.Framework;

namespace BelreRo.Modifyers
{
    // this class is the Base of all modifiers, it has all common Properties:
    public class BaseModifyer
    {
        public TextAnimation Parent;
        public float LifeTime;
        public ModifyerEffects Effect;
        public bool IsReversing;
        public float StartTime;
        public float Duration;
        public int _Unit_To_Animate;
        public float Delay;
        public float per;
        public BaseModifyer()
        {
            LifeTime = 0;
        }
        /// <summary>
        /// The MAIN update loop to an Modifyer, Inheriting classes should overload this and use it as a base for there own update loops.
        /// </summary>
        /// <param name="dt">DT stands for Delta Time, basicly it is the dt variable... update dt in your main update loop to gameTime.ElapsedTime.TotalSeconds</param>
        public virtual void Update(float dt)
        {
            // Delay is never reset, so StartTime only postpones the first cycle. Subclasses test
            // Delay >= StartTime before calling this, so their first active update sees LifeTime 0
            // and sin(0) = 0, which changes nothing.
            if (Delay < StartTime) //if we havn't reached the correct startTime we should pause all animations to let it loop around
            {
                Delay += dt;
                return;
            }
            // LifeTime ping-pongs between 0 and Duration. The direction flips on the update after
            // a bound is passed, so LifeTime can overshoot either end by one dt.
            if (ModifyerEffects.Reverse == Effect)
            {
                if (LifeTime > Duration) { IsReversing = true; }
                if (LifeTime < 0) { IsReversing = false; }

                if (IsReversing) { LifeTime -= dt; }
                else { LifeTime += dt; }
            }
            else
            {
                // For None, LifeTime keeps growing, and subclasses stop applying once it reaches
                // Duration.
                LifeTime += dt; //the lifetime adds the values the modifyer uses..
                if (Effect == ModifyerEffects.Loop)
                {
                    // Only one Duration is subtracted, keeping the overflow: with Duration 1,
                    // LifeTime 1.05 becomes 0.05. A dt longer than Duration leaves LifeTime above
                    // Duration.
                    if (LifeTime > Duration) { LifeTime -= Duration; }//if the effect is loop then we should sub the duration and keep going in a loop
                }
            }
        }
        /// <summary>
        /// This method is called when a Modifyer has completed its life cycle;
        /// </summary>
        public virtual void Compleate() { }
    }

    /// <summary>
    /// Each update adds Rot_Speed * sin(π·LifeTime/Duration) * 26.132742, which is zero at both
    /// ends and largest halfway. The step is not multiplied by dt, so the total turn depends on how
    /// many updates fall within Duration. Compleate sets EndRot exactly.
    /// </summary>
    public class ModifyerRotation : BaseModifyer
    {
        private float StartRot;
        private float EndRot;
        private float Rot_Speed;

        /// <summary>
        /// Constructor for ModifyerRotation
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add the modifyer to</param>
        /// <param name="End_Rotation">The End Rotation</param>
        /// <param name="Start_Time"> The time at which the animation Starts</param>
        /// <param name="Life_Time">The Length of the animation</param>
        /// <param name="Mod">The Effect of the Modifyer</param>
        public ModifyerRotation(TextAnimation BaseAnim, float End_Rotation, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            // The start rotation is read from unit 0, so Parent needs at least one unit. Life_Time
            // must be non-zero, or Rot_Speed becomes infinite or NaN.
            StartRot = Parent._Text_Animation[0]._Rot;
            EndRot = End_Rotation;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            Rot_Speed = (End_Rotation - StartRot) / Duration;
            _Unit_To_Animate = -1;
            Effect = Mod;
        }

        /// <summary>
        /// Constructor for ModifyerRotation
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add the modifyer to</param>
        /// <param name="End_Rotation">The End Rotation</param>
        /// <param name="Start_Time"> The time at which the animation Starts</param>
        /// <param name="Life_Time">The Length of the animation</param>
        /// <param name="unit">The index of the Unit to animate (-1 means animate whole string)</param>
        /// <param name="Mod">The Effect of the Modifyer</param>
        public ModifyerRotation(TextAnimation BaseAnim, float End_Rotation, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            // The start still comes from unit 0 even when unit names another one, so Rot_Speed is
            // based on unit 0's rotation.
            StartRot = Parent._Text_Animation[0]._Rot;
            EndRot = End_Rotation;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            Rot_Speed = (End_Rotation - StartRot) / Duration;
            _Unit_To_Animate = unit;
            Effect = Mod;
        }



        /// <summary>
        /// The Update Loop, Updates the Rotation of the TextAnimation.
        /// </summary>
        /// <param name="dt">A DT value, this value is previously stated as gameTime.elapsedTime.TotalSeconds</param>
        public override void Update(float dt)
        {
            if (this.Delay >= StartTime)
            {
                if (ModifyerEffects.Reverse == Effect)
                {
                    // While reversing, the sign flips so the swing runs back toward the start.
                    if (IsReversing)
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            // Iterates _Text.Length, so _Text_Animation needs at least one entry
                            // per character.
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                Parent._Text_Animation[i]._Rot += -Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Rot += -Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                    else
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                Parent._Text_Animation[i]._Rot += Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Rot += Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                }
                else  //if looping and none just preform the below
                {
                    // None stops once LifeTime reaches Duration. Loop keeps applying because
                    // base.Update wraps LifeTime, so each cycle adds another full swing.
                    if (LifeTime < Duration || Effect == ModifyerEffects.Loop)
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                Parent._Text_Animation[i]._Rot += Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Rot += Rot_Speed * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                }
            }
            base.Update(dt);
        }

        /// <summary>
        /// Called when the ModifyerRotation Animation would normally be Compleate.
        /// </summary>
        public override void Compleate()
        {
            // Replaces whatever the eased steps accumulated with the exact end value.
            if (_Unit_To_Animate == -1)
            {
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    per = (LifeTime / Duration) * (float)Math.PI;
                    Parent._Text_Animation[i]._Rot = EndRot;
                }
            }
            else
            {
                per = (LifeTime / Duration) * (float)Math.PI;
                Parent._Text_Animation[this._Unit_To_Animate]._Rot = EndRot;
            }
            base.Compleate();
        }
    }

    /// <summary>
    /// The whole-string overload moves Parent._Pos, and the per-unit one moves that unit's
    /// _Pos_Off_Set. Steps are eased like ModifyerRotation's and are not scaled by dt.
    /// </summary>
    public class ModifyerMovement : BaseModifyer
    {
        Vector2 StartPos;
        Vector2 EndPos;
        Vector2 Vel;
        /// <summary>
        /// Constructor For ModifyerMovement
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Pos">The End Pos of the animation</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerMovement(TextAnimation BaseAnim, Vector2 End_Pos, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            EndPos = End_Pos;
            StartPos = BaseAnim._Pos;
            StartTime = Start_Time;
            Duration = Life_Time;
            Effect = Mod;
            _Unit_To_Animate = -1;
            Vel = (End_Pos - StartPos) / Duration;
        }
        /// <summary>
        /// Constructor For ModifyerMovement
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Pos">The End Pos of the animation</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="unit">The index of the Unit to animate (-1 means animate whole string)</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerMovement(TextAnimation BaseAnim, Vector2 End_Pos, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            EndPos = End_Pos;
            // Reads this unit's own offset as the start, so unit must be a valid index here. Use
            // the other overload for the whole string.
            StartPos = BaseAnim._Text_Animation[unit]._Pos_Off_Set;
            StartTime = Start_Time;
            Duration = Life_Time;
            Effect = Mod;
            _Unit_To_Animate = unit;
            Vel = (End_Pos - StartPos) / Duration;
        }

        /// <summary>
        /// The Update Function for ModifyerMovement
        /// </summary>
        /// <param name="dt">A DT value, this value is previously stated as gameTime.elapsedTime.TotalSeconds</param>
        public override void Update(float dt)
        {
            if (Delay >= StartTime)
            {
                if (_Unit_To_Animate == -1)
                {
                    if (Effect == ModifyerEffects.Reverse)
                    {
                        if (IsReversing)
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Pos += -Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Pos += Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                    else
                    {
                        // None and Loop share this check. Loop keeps moving each cycle because
                        // base.Update wraps LifeTime back below Duration.
                        if (LifeTime < Duration)
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Pos += Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                }
                else
                {
                    if (Effect == ModifyerEffects.Reverse)
                    {
                        if (IsReversing)
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Pos_Off_Set += -Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Pos_Off_Set += Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                    else
                    {
                        if (LifeTime < Duration)
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate]._Pos_Off_Set += Vel * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                }
            }
            base.Update(dt);
        }
        /// <summary>
        /// Method called when the Modifyer would normally Compleate
        /// </summary>
        public override void Compleate()
        {
            // Snaps to EndPos, replacing the accumulated eased steps.
            if (_Unit_To_Animate == -1)
            {
                per = (LifeTime / Duration) * (float)Math.PI;
                Parent._Pos = EndPos;
            }
            else
            {
                per = (LifeTime / Duration) * (float)Math.PI;
                Parent._Text_Animation[this._Unit_To_Animate]._Pos_Off_Set = EndPos;
            }
            base.Compleate();
        }
    }

    /// <summary>
    /// Uses the same eased, dt-independent step as ModifyerRotation. The LifeTime &lt; Duration
    /// test also covers Reverse, so the turnaround update after LifeTime passes Duration applies
    /// nothing.
    /// </summary>
    public class ModifyerScale : BaseModifyer
    {

        float StartScale;
        float EndScale;
        float ScaleSpeed;
        /// <summary>
        /// Constructor For ModifyerScale
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Scale">The End Value of the Scale</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerScale(TextAnimation BaseAnim, float End_Scale, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            StartScale = Parent._Text_Animation[0].Scale;
            EndScale = End_Scale;
            ScaleSpeed = (EndScale - StartScale) / Duration;
            _Unit_To_Animate = -1;
            Effect = Mod;
        }
        /// <summary>
        /// Constructor For ModifyerScale
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Scale">The End Value of the Scale</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="unit">The index of the Unit to animate (-1 means animate whole string)</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerScale(TextAnimation BaseAnim, float End_Scale, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            // StartScale always comes from unit 0, so ScaleSpeed for a per-unit animation is based
            // on unit 0's scale.
            StartScale = Parent._Text_Animation[0].Scale;
            EndScale = End_Scale;
            ScaleSpeed = (EndScale - StartScale) / Duration;
            _Unit_To_Animate = unit;
            Effect = Mod;
        }

        /// <summary>
        /// The Update Function for ModifyerScale
        /// </summary>
        /// <param name="dt">A DT value, this value is previously stated as gameTime.elapsedTime.TotalSeconds</param>
        public override void Update(float dt)
        {
            if (Delay >= StartTime)
            {
                if (LifeTime < Duration)
                {
                    if (Effect == ModifyerEffects.Reverse)
                    {
                        if (IsReversing)
                        {
                            if (_Unit_To_Animate == -1)
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                for (int i = 0; i < Parent._Text.Length; i++)
                                {
                                    Parent._Text_Animation[i].Scale -= ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                                }
                            }
                            else
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                Parent._Text_Animation[this._Unit_To_Animate].Scale -= ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                        else
                        {
                            if (_Unit_To_Animate == -1)
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                for (int i = 0; i < Parent._Text.Length; i++)
                                {
                                    Parent._Text_Animation[i].Scale += ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                                }
                            }
                            else
                            {
                                per = (LifeTime / Duration) * (float)Math.PI;
                                Parent._Text_Animation[this._Unit_To_Animate].Scale += ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                    }
                    else
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                Parent._Text_Animation[i].Scale += ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * (float)Math.PI;
                            Parent._Text_Animation[this._Unit_To_Animate].Scale += ScaleSpeed * (float)Math.Sin(per) * 26.132742f;
                        }
                    }
                }
            }
            base.Update(dt);
        }

        /// <summary>
        /// Method called when the Modifyer would normally Compleate
        /// </summary>
        public override void Compleate()
        {
            // Sets EndScale exactly, discarding what the eased steps accumulated.
            if (_Unit_To_Animate == -1)
            {
                per = (LifeTime / Duration) * (float)Math.PI;
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    Parent._Text_Animation[i].Scale = EndScale;
                }
            }
            else
            {
                per = (LifeTime / Duration) * (float)Math.PI;
                Parent._Text_Animation[this._Unit_To_Animate].Scale = EndScale;
            }
            base.Compleate();
        }
    }

    /// <summary>
    /// The colour is set from LifeTime/Duration on each update rather than added to, so the result
    /// does not depend on frame count. For example, Duration 2 and LifeTime 0.5 give a quarter of
    /// the way to EndColor.
    /// </summary>
    public class ModifyerColor : BaseModifyer
    {
        Color EndColor;
        Color StartColor;
        /// <summary>
        /// Constructor For ModifyerColor
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Color">The End Value of the Color</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerColor(TextAnimation BaseAnim, Color End_Color, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            // StartColor is captured here and always from unit 0, so a per-unit fade starts from
            // unit 0's colour. Colour changes made before StartTime are overwritten on the first
            // active update.
            StartColor = Parent._Text_Animation[0].Colour;
            EndColor = End_Color;
            _Unit_To_Animate = -1;
            Effect = Mod;
        }
        /// <summary>
        /// Constructor For ModifyerColor
        /// </summary>
        /// <param name="BaseAnim">The TextAnimation you wish to add this Modifyer to</param>
        /// <param name="End_Color">The End Value of the Color</param>
        /// <param name="Start_Time">The Start Time of the animation</param>
        /// <param name="Life_Time">The Duration of the Animation</param>
        /// <param name="unit">The index of the Unit to animate (-1 means animate whole string)</param>
        /// <param name="Mod">The Effect of the modifyer</param>
        public ModifyerColor(TextAnimation BaseAnim, Color End_Color, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            StartColor = Parent._Text_Animation[0].Colour;
            EndColor = End_Color;
            _Unit_To_Animate = unit;
            Effect = Mod;
        }

        /// <summary>
        /// The Update Function for ModifyerColor
        /// </summary>
        /// <param name="dt">A DT value, this value is previously stated as gameTime.elapsedTime.TotalSeconds</param>
        public override void Update(float dt)
        {
            if (Delay >= StartTime)
            {
                // Uses <=, so the update that lands exactly on Duration still applies. In Reverse
                // mode, LifeTime running back fades the colour toward StartColor.
                if (LifeTime <= Duration)
                {
                    if (_Unit_To_Animate == -1)
                    {
                        per = (LifeTime / Duration);
                        for (int i = 0; i < Parent._Text.Length; i++)
                        {
                            Parent._Text_Animation[i].Colour = Color.Lerp(StartColor, EndColor, per);
                        }
                    }
                    else
                    {
                        per = (LifeTime / Duration);
                        Parent._Text_Animation[this._Unit_To_Animate].Colour = Color.Lerp(StartColor, EndColor, per);
                    }
                }
            }
            base.Update(dt);
        }
        /// <summary>
        /// Method called when the Modifyer would normally Compleate
        /// </summary>
        public override void Compleate()
        {
            if (_Unit_To_Animate == -1)
            {
                per = (LifeTime / Duration);
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    Parent._Text_Animation[i].Colour = EndColor;
                }
            }
            else
            {
                per = (LifeTime / Duration);
                Parent._Text_Animation[this._Unit_To_Animate].Colour = EndColor;
            }
            base.Compleate();
        }
    }
}
