// Stand-in for FarseerGames.FarseerPhysics 2.x, the physics engine the game was built on (no registry
// serves it). A plain simulation with only the members the game calls. Bodies integrate gravity, forces,
// torques and impulses. A geom is its outline; each vertex of one geom inside another is a contact there,
// with the other's nearest edge's outward normal, handed to OnCollision. Contacts (no penetration,
// friction, restitution), revolute joints (the anchor held on both bodies), angle limits and angle joints
// are answered by sequential impulses. The game creates no springs: they are only added and removed.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace FarseerGames.FarseerPhysics
{
    [Flags]
    public enum CollisionCategory
    {
        /// <summary>
        /// Only some categories are named in this stub. Farseer's enum names every bit from Cat1 to
        /// Cat31, as well as None and All.
        /// </summary>
        None = 0, Cat1 = 1, Cat10 = 512, Cat11 = 1024, Cat12 = 2048, All = int.MaxValue
    }

    public class PhysicsSimulator
    {
        const int Iterations = 10;
        Vector2 Gravity;
        List<Body> BodyList = new List<Body>();
        public List<Geom> GeomList = new List<Geom>();
        List<Joint> JointList = new List<Joint>();
        List<Spring> SpringList = new List<Spring>();

        public PhysicsSimulator(Vector2 gravity) { Gravity = gravity; }

        static void AddOnce<T>(List<T> list, T item) { if (item != null && !list.Contains(item)) list.Add(item); }
        public void Add(Body body) { AddOnce(BodyList, body); }
        public void Add(Geom geom) { AddOnce(GeomList, geom); }
        public void Add(Joint joint) { AddOnce(JointList, joint); }
        public void Add(Spring spring) { AddOnce(SpringList, spring); }
        public void Remove(Body body) { BodyList.Remove(body); }
        public void Remove(Geom geom) { GeomList.Remove(geom); }
        public void Remove(Joint joint) { JointList.Remove(joint); }
        public void Remove(Spring spring) { SpringList.Remove(spring); }

        public void Clear()
        {
            BodyList.Clear();
            GeomList.Clear();
            JointList.Clear();
            SpringList.Clear();
        }

        // Velocities, then the contacts and joints solved together, then positions.
        public void Update(float dt)
        {
            if (dt <= 0)
                return;
            HashSet<Body> bodies = new HashSet<Body>(BodyList);
            foreach (Body b in BodyList)
                b.IntegrateVelocity(b.IgnoreGravity ? Vector2.Zero : Gravity, dt);
            List<Geom> geoms = GeomList.FindAll(g => bodies.Contains(g.Body));
            foreach (Geom g in geoms)
                g.Cache();
            List<Constraint> constraints = new List<Constraint>();
            for (int i = 0; i < geoms.Count; i++)
                for (int k = i + 1; k < geoms.Count; k++)
                    Collide(geoms[i], geoms[k], constraints);
            constraints.AddRange(JointList.FindAll(j => bodies.Contains(j.Body1) && bodies.Contains(j.Body2)));
            foreach (Constraint c in constraints)
                c.PreStep(1 / dt);
            for (int i = 0; i < Iterations; i++)
                foreach (Constraint c in constraints)
                    c.Apply();
            foreach (Body b in BodyList)
                b.IntegratePosition(dt);
        }

        static void Collide(Geom a, Geom b, List<Constraint> constraints)
        {
            if (a.Body == b.Body || !a.CollisionEnabled || !b.CollisionEnabled || !a.Body.Enabled || !b.Body.Enabled)
                return;
            if ((a.CollisionCategories & b.CollidesWith) == CollisionCategory.None || (b.CollisionCategories & a.CollidesWith) == CollisionCategory.None)
                return;
            if (a.Body.InverseMass == 0 && b.Body.InverseMass == 0 || !a.Overlaps(b))
                return;
            // Normals push a out of b
            ContactList ab = new ContactList();
            foreach (Vector2 v in a.World)
                if (b.Inside(v))
                    ab.Add(b.Nearest(v, 1));
            foreach (Vector2 v in b.World)
                if (a.Inside(v))
                    ab.Add(a.Nearest(v, -1));
            if (ab.Count == 0)
                return;
            ContactList ba = new ContactList();
            foreach (Contact c in ab)
                ba.Add(new Contact(c.Position, -c.Normal, c.Separation));
            bool answered = a.RaiseCollision(b, ab) & b.RaiseCollision(a, ba);
            if (!answered || !a.CollisionResponseEnabled || !b.CollisionResponseEnabled)
                return;
            float friction = (float)Math.Sqrt(a.FrictionCoefficient * b.FrictionCoefficient);
            float restitution = Math.Max(a.RestitutionCoefficient, b.RestitutionCoefficient);
            // Answered as one contact: at the mean of the points, along the mean normal, as deep as the deepest.
            // So a wheel's contacts push through its centre, and the wheel rolls without braking itself.
            Vector2 position = Vector2.Zero, normal = Vector2.Zero;
            float separation = 0;
            foreach (Contact c in ab)
            {
                position += c.Position / ab.Count;
                normal += c.Normal;
                separation = Math.Min(separation, c.Separation);
            }
            // Farseer resolves each contact point of a colliding pair separately. This stub merges
            // all of a pair's points into the single contact built above.
            if (normal != Vector2.Zero)
                constraints.Add(new ContactConstraint(a.Body, b.Body, new Contact(position, Vector2.Normalize(normal), separation), friction, restitution));
        }
    }

    // One constraint of a step's solve: a joint or a contact.
    public abstract class Constraint
    {
        internal abstract void PreStep(float inverseDt);
        internal abstract void Apply();

        internal static Vector2 Cross(float w, Vector2 r) { return new Vector2(-w * r.Y, w * r.X); }
        internal static float Cross(Vector2 r, Vector2 v) { return r.X * v.Y - r.Y * v.X; }
        internal static Vector2 Rotate(Vector2 v, float angle) { return Vector2.Transform(v, Matrix.CreateRotationZ(angle)); }
        internal static Vector2 PointVelocity(Body b, Vector2 r) { return b.LinearVelocity + Cross(b.AngularVelocity, r); }

        // The impulse along a direction that pushes the first body through r1 and the second back through r2.
        internal static float MassAlong(Body b1, Vector2 r1, Body b2, Vector2 r2, Vector2 d)
        {
            float c1 = Cross(r1, d), c2 = Cross(r2, d);
            float k = b1.InverseMass + b2.InverseMass + b1.InverseInertia * c1 * c1 + b2.InverseInertia * c2 * c2;
            return k > 0 ? 1 / k : 0;
        }
    }

    // A contact between two bodies: no approach along the normal, friction along the surface.
    class ContactConstraint : Constraint
    {
        const float BiasFactor = 0.2f, Slop = 0.5f;
        Body a, b;
        Vector2 point, normal, tangent, ra, rb;
        float depth, friction, restitution, massNormal, massTangent, bias, normalImpulse, tangentImpulse;

        public ContactConstraint(Body a, Body b, Contact c, float friction, float restitution)
        {
            this.a = a;
            this.b = b;
            point = c.Position;
            normal = c.Normal;
            tangent = new Vector2(normal.Y, -normal.X);
            depth = -c.Separation;
            this.friction = friction;
            this.restitution = restitution;
        }

        internal override void PreStep(float inverseDt)
        {
            ra = point - a.Position;
            rb = point - b.Position;
            massNormal = MassAlong(a, ra, b, rb, normal);
            massTangent = MassAlong(a, ra, b, rb, tangent);
            bias = BiasFactor * inverseDt * Math.Max(0, depth - Slop);
            float approach = Vector2.Dot(PointVelocity(a, ra) - PointVelocity(b, rb), normal);
            if (approach < -1)
                bias = Math.Max(bias, -restitution * approach);
        }

        internal override void Apply()
        {
            float vn = Vector2.Dot(PointVelocity(a, ra) - PointVelocity(b, rb), normal);
            float total = Math.Max(normalImpulse + massNormal * (bias - vn), 0);
            Push(normal * (total - normalImpulse));
            normalImpulse = total;
            float vt = Vector2.Dot(PointVelocity(a, ra) - PointVelocity(b, rb), tangent);
            float limit = friction * normalImpulse;
            total = MathHelper.Clamp(tangentImpulse - massTangent * vt, -limit, limit);
            Push(tangent * (total - tangentImpulse));
            tangentImpulse = total;
        }

        void Push(Vector2 impulse)
        {
            a.ApplyImpulse(impulse, ra);
            b.ApplyImpulse(-impulse, rb);
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Vector2 Position;
        public Vector2 LinearVelocity;
        public float AngularVelocity;
        public float Mass = 1;
        public float MomentOfInertia = 1;
        public bool IsStatic;
        public bool Enabled = true;
        public bool IgnoreGravity;
        public float RotationalDragCoefficient;
        public float TotalRotation;
        Vector2 force;
        float torque;

        public float Rotation
        {
            get { return TotalRotation - MathHelper.TwoPi * (float)Math.Floor(TotalRotation / MathHelper.TwoPi); }
            set { TotalRotation = value; }
        }

        // Static and disabled bodies, and those of infinite mass, are not moved by anything that pushes them.
        internal float InverseMass { get { return IsStatic || !Enabled ? 0 : 1 / Mass; } }
        internal float InverseInertia { get { return IsStatic || !Enabled ? 0 : 1 / MomentOfInertia; } }

        public void ApplyForce(Vector2 amount) { force += amount; }
        public void ApplyTorque(float amount) { torque += amount; }
        public void ClearTorque() { torque = 0; }
        public void ApplyAngularImpulse(float amount) { AngularVelocity += amount / MomentOfInertia; }

        public void ApplyForceAtLocalPoint(Vector2 amount, Vector2 point)
        {
            force += amount;
            Vector2 arm = Vector2.Transform(point, Matrix.CreateRotationZ(TotalRotation));
            torque += arm.X * amount.Y - arm.Y * amount.X;
        }

        internal void ApplyImpulse(Vector2 impulse, Vector2 arm)
        {
            LinearVelocity += impulse * InverseMass;
            AngularVelocity += InverseInertia * (arm.X * impulse.Y - arm.Y * impulse.X);
        }

        internal void IntegrateVelocity(Vector2 gravity, float dt)
        {
            if (Enabled && !IsStatic)
            {
                LinearVelocity += (gravity + force / Mass) * dt;
                AngularVelocity += torque / MomentOfInertia * dt;
                AngularVelocity *= Math.Max(0f, 1f - RotationalDragCoefficient / MomentOfInertia * dt);
            }
            force = Vector2.Zero;
            torque = 0;
        }

        internal void IntegratePosition(float dt)
        {
            if (Enabled && !IsStatic)
            {
                Position += LinearVelocity * dt;
                TotalRotation += AngularVelocity * dt;
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    public abstract class Joint : Constraint
    {
        public Body Body1, Body2;
        public float Softness;
        public float BiasFactor = 0.2f;

        protected Joint(Body body1, Body body2)
        {
            Body1 = body1;
            Body2 = body2;
        }

        // Turns the two bodies against each other by an angular impulse.
        protected void Turn(float impulse)
        {
            Body1.AngularVelocity -= Body1.InverseInertia * impulse;
            Body2.AngularVelocity += Body2.InverseInertia * impulse;
        }

        protected float AngleMass { get { float k = Body1.InverseInertia + Body2.InverseInertia + Softness; return k > 0 ? 1 / k : 0; } }
        protected float RelativeAngle { get { return Body2.TotalRotation - Body1.TotalRotation; } }
        protected float RelativeSpin { get { return Body2.AngularVelocity - Body1.AngularVelocity; } }
    }

    // Holds the anchor, fixed on each body, at one point.
    public class RevoluteJoint : Joint
    {
        Vector2 localAnchor1, localAnchor2, r1, r2, bias, impulse;
        float k11, k12, k22;

        public RevoluteJoint(Body body1, Body body2, Vector2 anchor) : base(body1, body2)
        {
            localAnchor1 = Rotate(anchor - body1.Position, -body1.TotalRotation);
            localAnchor2 = Rotate(anchor - body2.Position, -body2.TotalRotation);
        }

        public Vector2 Anchor
        {
            get { return Body1.Position + Rotate(localAnchor1, Body1.TotalRotation); }
        }

        internal override void PreStep(float inverseDt)
        {
            r1 = Rotate(localAnchor1, Body1.TotalRotation);
            r2 = Rotate(localAnchor2, Body2.TotalRotation);
            float m = Body1.InverseMass + Body2.InverseMass, i1 = Body1.InverseInertia, i2 = Body2.InverseInertia;
            float a = m + i1 * r1.Y * r1.Y + i2 * r2.Y * r2.Y + Softness;
            float c = -i1 * r1.X * r1.Y - i2 * r2.X * r2.Y;
            float d = m + i1 * r1.X * r1.X + i2 * r2.X * r2.X + Softness;
            float det = a * d - c * c;
            if (det != 0)
                det = 1 / det;
            k11 = d * det;
            k12 = -c * det;
            k22 = a * det;
            bias = -BiasFactor * inverseDt * (Body2.Position + r2 - Body1.Position - r1);
            impulse = Vector2.Zero;
        }

        internal override void Apply()
        {
            Vector2 v = bias - (PointVelocity(Body2, r2) - PointVelocity(Body1, r1)) - Softness * impulse;
            Vector2 p = new Vector2(k11 * v.X + k12 * v.Y, k12 * v.X + k22 * v.Y);
            impulse += p;
            Body1.ApplyImpulse(-p, r1);
            Body2.ApplyImpulse(p, r2);
        }
    }

    // Keeps the second body's angle less the first's between min and max.
    public class AngleLimitJoint : Joint
    {
        float min, max, lowerBias, upperBias, lower, upper;

        public AngleLimitJoint(Body body1, Body body2, float min, float max) : base(body1, body2)
        {
            this.min = min;
            this.max = max;
        }

        // Past a limit the angle is pulled back; short of it the bodies may turn no further than the limit.
        internal override void PreStep(float inverseDt)
        {
            float angle = RelativeAngle;
            lowerBias = (min - angle) * (angle < min ? BiasFactor : 1) * inverseDt;
            upperBias = (max - angle) * (angle > max ? BiasFactor : 1) * inverseDt;
            lower = upper = 0;
        }

        internal override void Apply()
        {
            if (!float.IsInfinity(min))
            {
                float total = Math.Max(lower + AngleMass * (lowerBias - RelativeSpin - Softness * lower), 0);
                Turn(total - lower);
                lower = total;
            }
            if (!float.IsInfinity(max))
            {
                float total = Math.Min(upper + AngleMass * (upperBias - RelativeSpin - Softness * upper), 0);
                Turn(total - upper);
                upper = total;
            }
        }
    }

    // Pulls the second body's angle less the first's to the target.
    public class AngleJoint : Joint
    {
        public float TargetAngle;
        float bias, impulse;

        public AngleJoint(Body body1, Body body2) : base(body1, body2) { }

        internal override void PreStep(float inverseDt)
        {
            bias = BiasFactor * inverseDt * (TargetAngle - RelativeAngle);
            impulse = 0;
        }

        internal override void Apply()
        {
            float p = AngleMass * (bias - RelativeSpin - Softness * impulse);
            impulse += p;
            Turn(p);
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public abstract class Spring { }

    /// <summary>
    /// In this stub a linear spring holds no bodies or settings and exerts no force. In Farseer, a
    /// spring pulls its bodies toward its rest length. Adding or removing one here changes nothing
    /// in the simulation.
    /// </summary>
    public class LinearSpring : Spring { }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    // A vertex of one geom inside the other: where it is, the other's outward normal there, minus the depth.
    public struct Contact
    {
        public Vector2 Position;
        public Vector2 Normal;
        public float Separation;
        public Contact(Vector2 position, Vector2 normal, float separation) { Position = position; Normal = normal; Separation = separation; }
    }

    public class ContactList : List<Contact> { }

    public class Vertices : List<Vector2>
    {
        public Vertices() { }

        float GetArea()
        {
            float area = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area / 2;
        }

        public Vector2 GetCentroid()
        {
            float area = GetArea();
            if (Count == 0)
                return Vector2.Zero;
            if (area == 0)
            {
                Vector2 sum = Vector2.Zero;
                foreach (Vector2 v in this)
                    sum += v;
                return sum / Count;
            }
            Vector2 c = Vector2.Zero;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                float cross = a.X * b.Y - b.X * a.Y;
                c += (a + b) * cross;
            }
            return c / (6 * area);
        }

        public void SubDivideEdges(float maxEdgeLength)
        {
            Vertices result = new Vertices();
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                int parts = Math.Max(1, (int)Math.Ceiling(Vector2.Distance(a, b) / maxEdgeLength));
                for (int p = 0; p < parts; p++)
                    result.Add(Vector2.Lerp(a, b, (float)p / parts));
            }
            Clear();
            AddRange(result);
        }

        // The rectangle around the pixels that are not transparent (alpha in the top byte).
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            // Farseer traces the outline of the opaque pixels into a polygon. This stub returns
            // only their bounding rectangle, so a sprite-shaped geom collides as a box. It returns
            // no vertices when every pixel is transparent.
            int minX = width, minY = height, maxX = -1, maxY = -1;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    if ((data[y * width + x] & 0xFF000000) != 0)
                    {
                        minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                        minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                    }
            Vertices v = new Vertices();
            if (maxX < 0)
                return v;
            v.Add(new Vector2(minX, minY));
            v.Add(new Vector2(maxX + 1, minY));
            v.Add(new Vector2(maxX + 1, maxY + 1));
            v.Add(new Vector2(minX, maxY + 1));
            return v;
        }
    }

    public class Geom
    {
        static int created;
        readonly int order = created++;
        public Body Body;
        public Vertices LocalVertices;
        public object Tag;
        public float FrictionCoefficient;
        public float RestitutionCoefficient;
        public bool CollisionEnabled = true;
        public bool CollisionResponseEnabled = true;
        public CollisionCategory CollisionCategories = CollisionCategory.Cat1;
        public CollisionCategory CollidesWith = CollisionCategory.All;
        public event CollisionEventHandler OnCollision;

        public Geom(Body body, Vertices vertices)
        {
            Body = body;
            Vector2 centroid = vertices.GetCentroid();
            LocalVertices = new Vertices();
            foreach (Vector2 v in vertices)
                LocalVertices.Add(v - centroid);
        }

        public Vertices WorldVertices
        {
            get
            {
                Matrix m = Matrix.CreateRotationZ(Body.TotalRotation);
                Vertices w = new Vertices();
                foreach (Vector2 v in LocalVertices)
                    w.Add(Vector2.Transform(v, m) + Body.Position);
                return w;
            }
        }

        public float HighVertices { get { float y = float.MinValue; foreach (Vector2 v in LocalVertices) y = Math.Max(y, v.Y); return y; } }
        public float LowVertices { get { float y = float.MaxValue; foreach (Vector2 v in LocalVertices) y = Math.Min(y, v.Y); return y; } }

        // The world outline, its bounding box and which way round it goes, taken once a step.
        internal Vector2[] World;
        Vector2 min, max;
        float turn;

        internal void Cache()
        {
            World = WorldVertices.ToArray();
            min = new Vector2(float.MaxValue);
            max = new Vector2(float.MinValue);
            turn = 0;
            for (int i = 0; i < World.Length; i++)
            {
                min = Vector2.Min(min, World[i]);
                max = Vector2.Max(max, World[i]);
                turn += Constraint.Cross(World[i], World[(i + 1) % World.Length]);
            }
        }

        internal bool Overlaps(Geom other)
        {
            return min.X <= other.max.X && other.min.X <= max.X && min.Y <= other.max.Y && other.min.Y <= max.Y;
        }

        internal bool Inside(Vector2 point)
        {
            return point.X >= min.X && point.X <= max.X && point.Y >= min.Y && point.Y <= max.Y && Inside(World, point);
        }

        // The contact at a point inside: the nearest edge's outward normal (times sign) and the depth.
        internal Contact Nearest(Vector2 point, float sign)
        {
            float best = float.MaxValue;
            Vector2 normal = Vector2.Zero;
            for (int i = 0; i < World.Length; i++)
            {
                Vector2 a = World[i], edge = World[(i + 1) % World.Length] - a;
                float along = edge == Vector2.Zero ? 0 : MathHelper.Clamp(Vector2.Dot(point - a, edge) / edge.LengthSquared(), 0, 1);
                float distance = Vector2.Distance(point, a + edge * along);
                if (distance < best && edge != Vector2.Zero)
                {
                    best = distance;
                    normal = Vector2.Normalize(turn > 0 ? new Vector2(edge.Y, -edge.X) : new Vector2(-edge.Y, edge.X));
                }
            }
            return new Contact(point, normal * sign, -best);
        }

        // Point in polygon (even-odd rule) against the world vertices.
        public bool Collide(Vector2 point)
        {
            return Inside(WorldVertices.ToArray(), point);
        }

        static bool Inside(Vector2[] w, Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
                if ((w[i].Y > point.Y) != (w[j].Y > point.Y) &&
                    point.X < (w[j].X - w[i].X) * (point.Y - w[i].Y) / (w[j].Y - w[i].Y) + w[i].X)
                    inside = !inside;
            return inside;
        }

        internal bool RaiseCollision(Geom other, ContactList contacts)
        {
            bool answered = true;
            if (OnCollision != null)
                foreach (CollisionEventHandler handler in OnCollision.GetInvocationList())
                    answered &= handler(this, other, contacts);
            return answered;
        }

        public static bool operator >(Geom a, Geom b) { return a.order > b.order; }
        public static bool operator <(Geom a, Geom b) { return a.order < b.order; }
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        static Body Add(PhysicsSimulator sim, Body body) { sim.Add(body); return body; }

        static Body CreateBody(float mass, float momentOfInertia) { return new Body { Mass = mass, MomentOfInertia = momentOfInertia }; }

        Body CreateRectangleBody(float width, float height, float mass) { return CreateBody(mass, mass * (width * width + height * height) / 12); }
        public Body CreateRectangleBody(PhysicsSimulator sim, float width, float height, float mass) { return Add(sim, CreateRectangleBody(width, height, mass)); }

        public Body CreateCircleBody(float radius, float mass) { return CreateBody(mass, mass * radius * radius / 2); }
        public Body CreateCircleBody(PhysicsSimulator sim, float radius, float mass) { return Add(sim, CreateCircleBody(radius, mass)); }

        /// <summary>
        /// Farseer takes the moment of inertia from the polygon's own shape. This stub uses the
        /// moment of a rectangle as wide and tall as twice the vertices' farthest reach from their
        /// centroid.
        /// </summary>
        public Body CreatePolygonBody(Vertices vertices, float mass)
        {
            Geom g = new Geom(null, vertices);
            float w = 0, h = 0;
            foreach (Vector2 v in g.LocalVertices) { w = Math.Max(w, Math.Abs(v.X) * 2); h = Math.Max(h, Math.Abs(v.Y) * 2); }
            return CreateRectangleBody(w, h, mass);
        }
        public Body CreatePolygonBody(PhysicsSimulator sim, Vertices vertices, float mass) { return Add(sim, CreatePolygonBody(vertices, mass)); }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        static Geom Add(PhysicsSimulator sim, Geom geom) { sim.Add(geom); return geom; }

        /// <summary>
        /// Farseer builds a distance grid with cells of collisionGridSize for narrow-phase
        /// collision. This stub ignores the value and tests the geom's vertices against the other
        /// polygon directly.
        /// </summary>
        public Geom CreatePolygonGeom(Body body, Vertices vertices, float collisionGridSize) { return new Geom(body, vertices); }
        public Geom CreatePolygonGeom(PhysicsSimulator sim, Body body, Vertices vertices, float collisionGridSize) { return Add(sim, CreatePolygonGeom(body, vertices, collisionGridSize)); }

        Geom CreateRectangleGeom(Body body, float width, float height, float collisionGridSize)
        {
            Vertices v = new Vertices();
            v.Add(new Vector2(-width / 2, -height / 2));
            v.Add(new Vector2(width / 2, -height / 2));
            v.Add(new Vector2(width / 2, height / 2));
            v.Add(new Vector2(-width / 2, height / 2));
            return new Geom(body, v);
        }
        public Geom CreateRectangleGeom(PhysicsSimulator sim, Body body, float width, float height, float collisionGridSize) { return Add(sim, CreateRectangleGeom(body, width, height, collisionGridSize)); }

        public Geom CreateCircleGeom(Body body, float radius, int numberOfEdges)
        {
            Vertices v = new Vertices();
            for (int i = 0; i < numberOfEdges; i++)
                v.Add(radius * new Vector2((float)Math.Cos(MathHelper.TwoPi * i / numberOfEdges), (float)Math.Sin(MathHelper.TwoPi * i / numberOfEdges)));
            return new Geom(body, v);
        }
        public Geom CreateCircleGeom(PhysicsSimulator sim, Body body, float radius, int numberOfEdges) { return Add(sim, CreateCircleGeom(body, radius, numberOfEdges)); }
    }

    public class JointFactory
    {
        public static readonly JointFactory Instance = new JointFactory();

        public RevoluteJoint CreateRevoluteJoint(PhysicsSimulator sim, Body body1, Body body2, Vector2 anchor)
        {
            RevoluteJoint j = new RevoluteJoint(body1, body2, anchor);
            sim.Add(j);
            return j;
        }

        public AngleLimitJoint CreateAngleLimitJoint(PhysicsSimulator sim, Body body1, Body body2, float min, float max)
        {
            AngleLimitJoint j = new AngleLimitJoint(body1, body2, min, max);
            sim.Add(j);
            return j;
        }

        public AngleJoint CreateAngleJoint(PhysicsSimulator sim, Body body1, Body body2)
        {
            AngleJoint j = new AngleJoint(body1, body2);
            sim.Add(j);
            return j;
        }
    }
}
