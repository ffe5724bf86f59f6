// Stand-in for FarseerGames.FarseerPhysics 2.x, the physics engine the game was built on (no registry
// serves it). A plain simulation with only the members the game calls: bodies integrate gravity, forces,
// torques and impulses; a revolute joint keeps its second body at its anchor on the first; geoms whose
// categories collide and whose bounding boxes overlap raise OnCollision. There is no collision response,
// and angle joints, angle limits and springs are kept but not solved.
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
        None = 0, Cat1 = 1, Cat10 = 512, Cat11 = 1024, Cat12 = 2048, All = int.MaxValue
    }

    public class PhysicsSimulator
    {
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

        public void Update(float dt)
        {
            foreach (Body b in BodyList.ToArray())
                b.Integrate(b.IgnoreGravity ? Vector2.Zero : Gravity, dt);
            foreach (Joint j in JointList.ToArray())
                j.Update();
            Geom[] geoms = GeomList.ToArray();
            for (int i = 0; i < geoms.Length; i++)
                for (int k = i + 1; k < geoms.Length; k++)
                    Collide(geoms[i], geoms[k]);
        }

        static void Collide(Geom a, Geom b)
        {
            if (a.Body == b.Body || !a.CollisionEnabled || !b.CollisionEnabled || !a.Body.Enabled || !b.Body.Enabled)
                return;
            if ((a.CollisionCategories & b.CollidesWith) == CollisionCategory.None || (b.CollisionCategories & a.CollidesWith) == CollisionCategory.None)
                return;
            if (a.Body.IsStatic && b.Body.IsStatic)
                return;
            Rectangle ra = a.Bounds, rb = b.Bounds;
            if (!ra.Intersects(rb))
                return;
            Rectangle overlap = Rectangle.Intersect(ra, rb);
            float separation = -Math.Min(overlap.Width, overlap.Height);
            Vector2 normal = b.Body.Position - a.Body.Position;
            if (normal != Vector2.Zero)
                normal.Normalize();
            ContactList ab = new ContactList();
            ab.Add(new Contact(normal, separation));
            ContactList ba = new ContactList();
            ba.Add(new Contact(-normal, separation));
            a.RaiseCollision(b, ab);
            b.RaiseCollision(a, ba);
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

        internal void Integrate(Vector2 gravity, float dt)
        {
            if (Enabled && !IsStatic)
            {
                LinearVelocity += (gravity + force / Mass) * dt;
                AngularVelocity += torque / MomentOfInertia * dt;
                AngularVelocity *= Math.Max(0f, 1f - RotationalDragCoefficient / MomentOfInertia * dt);
                Position += LinearVelocity * dt;
                TotalRotation += AngularVelocity * dt;
            }
            force = Vector2.Zero;
            torque = 0;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    public abstract class Joint
    {
        public float Softness;
        public float BiasFactor = 0.2f;
        internal virtual void Update() { }
    }

    public class RevoluteJoint : Joint
    {
        public Body Body1, Body2;
        Vector2 localAnchor1, localAnchor2;

        public RevoluteJoint(Body body1, Body body2, Vector2 anchor)
        {
            Body1 = body1;
            Body2 = body2;
            localAnchor1 = Vector2.Transform(anchor - body1.Position, Matrix.CreateRotationZ(-body1.TotalRotation));
            localAnchor2 = Vector2.Transform(anchor - body2.Position, Matrix.CreateRotationZ(-body2.TotalRotation));
        }

        public Vector2 Anchor
        {
            get { return Body1.Position + Vector2.Transform(localAnchor1, Matrix.CreateRotationZ(Body1.TotalRotation)); }
        }

        internal override void Update()
        {
            if (!Body2.IsStatic)
                Body2.Position = Anchor - Vector2.Transform(localAnchor2, Matrix.CreateRotationZ(Body2.TotalRotation));
        }
    }

    public class AngleLimitJoint : Joint { }

    public class AngleJoint : Joint
    {
        public float TargetAngle;
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public abstract class Spring { }

    public class LinearSpring : Spring { }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    public struct Contact
    {
        public Vector2 Normal;
        public float Separation;
        public Contact(Vector2 normal, float separation) { Normal = normal; Separation = separation; }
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

        public Rectangle Bounds
        {
            get
            {
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                foreach (Vector2 v in WorldVertices)
                {
                    minX = Math.Min(minX, v.X); maxX = Math.Max(maxX, v.X);
                    minY = Math.Min(minY, v.Y); maxY = Math.Max(maxY, v.Y);
                }
                return new Rectangle((int)Math.Floor(minX), (int)Math.Floor(minY), (int)Math.Ceiling(maxX - minX) + 1, (int)Math.Ceiling(maxY - minY) + 1);
            }
        }

        // Point in polygon (even-odd rule) against the world vertices.
        public bool Collide(Vector2 point)
        {
            Vertices w = WorldVertices;
            bool inside = false;
            for (int i = 0, j = w.Count - 1; i < w.Count; j = i++)
                if ((w[i].Y > point.Y) != (w[j].Y > point.Y) &&
                    point.X < (w[j].X - w[i].X) * (point.Y - w[i].Y) / (w[j].Y - w[i].Y) + w[i].X)
                    inside = !inside;
            return inside;
        }

        internal void RaiseCollision(Geom other, ContactList contacts)
        {
            if (OnCollision != null)
                OnCollision(this, other, contacts);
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
            AngleLimitJoint j = new AngleLimitJoint();
            sim.Add(j);
            return j;
        }

        public AngleJoint CreateAngleJoint(PhysicsSimulator sim, Body body1, Body body2)
        {
            AngleJoint j = new AngleJoint();
            sim.Add(j);
            return j;
        }
    }
}
