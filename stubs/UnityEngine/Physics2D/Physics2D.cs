// Stand-in for UnityEngine.Physics2D, RaycastHit2D, Collision2D and LayerMask: queries answer from the enabled
// colliders of active in-scene objects (axis-aligned boxes); the step, run by EngineLoop after FixedUpdate,
// moves the bodies and sends the trigger and collision messages; layers set to ignore each other in the layer
// collision matrix (IgnoreLayerCollision) neither block nor touch.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers and the layers the game names.
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            string[] game = { "Platform", "Platform_PlayerPass", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform",
                "Player_Hit", "Player_Evade", "Player_Operator", "PlayerFinder", "GroundChecker", "Monster_Physics",
                "Monster_Physics_Evade", "Monster_Evade", "ObjMon_Hit", "Object", "Obstacle", "Attack", "Coin",
                "Blocker", "Blocker_Player", "Blocker_Evadeable" };
            for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
        }

        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
                if (names[i] != null && names[i] == layerName) return i;
            return -1;
        }
        public static string LayerToName(int layer) { return layer < 0 || layer > 31 ? "" : names[layer] ?? ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>
    /// This class is empty here, so a collision message carries no data; Unity's Collision2D gives
    /// the colliders, bodies, contact points and relative velocity.
    /// </summary>
    public class Collision2D { }

    public static class Physics2D
    {
        const float Slack = 0.001f;

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // The layer collision matrix (a project setting): pairs of layers whose colliders neither block nor touch.
        static readonly bool[,] ignoredLayers = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        static bool Ignored(Collider2D a, Collider2D b) { return ignoredLayers[a.gameObject.layer, b.gameObject.layer]; }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) return best;
            float bestT = distance;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Box2D b = c.WorldBox;
                float t;
                if (!RayHitsBox(origin, dir, b, out t) || t > bestT) continue;
                if (best.collider != null && t == bestT) continue;
                bestT = t;
                best.collider = c;
                best.point = origin + dir * t;
            }
            return best;
        }

        // Slab test; a ray starting inside a box hits it at distance 0.
        static bool RayHitsBox(Vector2 o, Vector2 d, Box2D b, out float t)
        {
            t = 0f;
            if (o.x >= b.minX && o.x <= b.maxX && o.y >= b.minY && o.y <= b.maxY) return true;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            if (d.x == 0f) { if (o.x < b.minX || o.x > b.maxX) return false; }
            else
            {
                float t1 = (b.minX - o.x) / d.x, t2 = (b.maxX - o.x) / d.x;
                tMin = Mathf.Min(t1, t2);
                tMax = Mathf.Max(t1, t2);
            }
            float yMin = float.NegativeInfinity;
            if (d.y == 0f) { if (o.y < b.minY || o.y > b.maxY) return false; }
            else
            {
                float t1 = (b.minY - o.y) / d.y, t2 = (b.maxY - o.y) / d.y;
                yMin = Mathf.Min(t1, t2);
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            if (yMin > tMin) tMin = yMin;
            if (tMin > tMax || tMin < 0f) return false;
            t = tMin;
            return true;
        }

        /// <summary>The colliders touching the box; the angle is ignored (shapes are axis-aligned).</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            Box2D area = new Box2D(point.x - Mathf.Abs(size.x) * 0.5f, point.y - Mathf.Abs(size.y) * 0.5f,
                point.x + Mathf.Abs(size.x) * 0.5f, point.y + Mathf.Abs(size.y) * 0.5f);
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Colliders(layerMask))
                if (c.WorldBox.Touches(area, 0f)) found.Add(c);
            return found.ToArray();
        }

        /// <summary>Enabled colliders on active in-scene objects whose layer is in the mask.</summary>
        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in EngineLoop.Components<Collider2D>(false))
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
            return list;
        }

        // Runs when the stand-in assembly loads, so before the first EngineLoop.Step.
#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Hook() { EngineLoop.PhysicsStep += Step; }
#pragma warning restore CA2255

        // Pairs in contact after the last step, by the two colliders' instance ids.
        static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        // The boxes of the enabled colliders after the last step.
        static readonly Dictionary<Collider2D, Box2D> lastBoxes = new Dictionary<Collider2D, Box2D>();

        class Contact
        {
            internal Collider2D a, b;
            internal bool trigger;
        }

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> all = new List<Collider2D>();
            foreach (Collider2D c in EngineLoop.Components<Collider2D>(false))
                if (c.enabled) all.Add(c);
            Box2D[] boxes = new Box2D[all.Count];
            Rigidbody2D[] bodies = new Rigidbody2D[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                boxes[i] = all[i].WorldBox;
                bodies[i] = all[i].attachedRigidbody;
            }
            foreach (Rigidbody2D body in EngineLoop.Components<Rigidbody2D>(false))
                Move(body, all, boxes, bodies, dt);
            lastBoxes.Clear();
            for (int i = 0; i < all.Count; i++) lastBoxes[all[i]] = boxes[i] = all[i].WorldBox;
            SendMessages(all, boxes, bodies);
        }

        /// <summary>
        /// Dynamic bodies here only gain gravity and stop on an axis where they are blocked. Mass,
        /// drag, friction, bounce, rotation and pushing other bodies, which Unity's solver handles,
        /// are not simulated. Each body moves in turn against boxes already moved.
        /// </summary>
        static void Move(Rigidbody2D body, List<Collider2D> all, Box2D[] boxes, Rigidbody2D[] bodies, float dt)
        {
            if (body.bodyType == RigidbodyType2D.Static) return;
            Vector2 v = body.velocity;
            if (body.bodyType == RigidbodyType2D.Dynamic) v = v + gravity * body.gravityScale * dt;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
            float dx = v.x * dt, dy = v.y * dt;
            if (body.bodyType == RigidbodyType2D.Dynamic)
            {
                List<int> own = new List<int>();
                List<int> others = new List<int>();
                for (int i = 0; i < all.Count; i++)
                {
                    if (all[i].isTrigger) continue;
                    if (bodies[i] == body) own.Add(i);
                    else others.Add(i);
                }
                float allowed = Sweep(all, boxes, own, others, dx, 0f, true);
                if (allowed != dx) { dx = allowed; v.x = 0f; }
                allowed = Sweep(all, boxes, own, others, dy, dx, false);
                if (allowed != dy) { dy = allowed; v.y = 0f; }
            }
            body.velocity = v;
            if (dx == 0f && dy == 0f) return;
            body.transform.position = body.transform.position + new Vector3(dx, dy, 0f);
            for (int i = 0; i < all.Count; i++)
                if (bodies[i] == body) boxes[i] = boxes[i].Moved(dx, dy);
        }

        // How far the boxes can move along one axis before a face meets another box; boxes already
        // overlapping on that axis don't block, but a falling one that a box has risen into since the last step goes
        // up onto its top.
        static float Sweep(List<Collider2D> all, Box2D[] boxes, List<int> own, List<int> others, float d, float movedX, bool alongX)
        {
            if (d == 0f) return 0f;
            float allowed = d;
            foreach (int i in own)
            {
                Box2D a = boxes[i].Moved(movedX, 0f);
                foreach (int j in others)
                {
                    if (Ignored(all[i], all[j])) continue;
                    Box2D o = boxes[j];
                    float aMin = alongX ? a.minX : a.minY, aMax = alongX ? a.maxX : a.maxY;
                    float oMin = alongX ? o.minX : o.minY, oMax = alongX ? o.maxX : o.maxY;
                    bool across = alongX ? (a.minY < o.maxY - Slack && o.minY < a.maxY - Slack)
                                         : (a.minX < o.maxX - Slack && o.minX < a.maxX - Slack);
                    if (!across) continue;
                    if (d > 0f && aMax <= oMin + Slack) allowed = Mathf.Min(allowed, Mathf.Max(0f, oMin - aMax));
                    if (d < 0f && aMin >= oMax - Slack) allowed = Mathf.Max(allowed, Mathf.Min(0f, oMax - aMin));
                    Box2D was;
                    if (!alongX && d < 0f && aMin < oMax - Slack && lastBoxes.TryGetValue(all[j], out was) && aMin >= was.maxY - Slack) allowed = Mathf.Max(allowed, oMax - aMin);
                }
            }
            return allowed;
        }

        static void SendMessages(List<Collider2D> all, Box2D[] boxes, Rigidbody2D[] bodies)
        {
            int n = all.Count;
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (bodies[i] == bodies[j] && bodies[i] != null) continue;
                    // A Kinematic body here makes collision contacts with Static or bodyless
                    // non-trigger colliders and with other Kinematic bodies; Unity sends
                    // OnCollision messages for those pairs only when useFullKinematicContacts is
                    // set.
                    if (!Moving(bodies[i]) && !Moving(bodies[j])) continue;
                    if (!boxes[i].Touches(boxes[j], Slack) || Ignored(all[i], all[j])) continue;
                    Contact c = new Contact();
                    c.a = all[i]; c.b = all[j];
                    c.trigger = all[i].isTrigger || all[j].isTrigger;
                    now[Key(c.a, c.b)] = c;
                }
            }
            Dictionary<long, Contact> before = contacts;
            contacts = now;
            foreach (KeyValuePair<long, Contact> p in before)
            {
                Contact c;
                if (now.TryGetValue(p.Key, out c) && c.trigger == p.Value.trigger) continue;
                Send(p.Value, p.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            foreach (KeyValuePair<long, Contact> p in now)
            {
                Contact old;
                bool stays = before.TryGetValue(p.Key, out old) && old.trigger == p.Value.trigger;
                if (p.Value.trigger) Send(p.Value, stays ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else Send(p.Value, stays ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            }
        }

        // A Static body counts as no body: a pair needs a Dynamic or Kinematic body to make contact.
        static bool Moving(Rigidbody2D body) { return body != null && body.bodyType != RigidbodyType2D.Static; }

        static long Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }

        static void Send(Contact c, string message)
        {
            Deliver(c.a, c.b, message, c.trigger);
            Deliver(c.b, c.a, message, c.trigger);
        }

        // To the behaviours of the collider's object and of its body's object, if they are still in the scene and
        // active; a contact ended by turning a collider's object off still calls its Exit (as with Unity's default
        // Physics2D.callbacksOnDisable).
        static void Deliver(Collider2D own, Collider2D other, string message, bool trigger)
        {
            object arg = trigger ? other : (object)new Collision2D();
            GameObject go = own.gameObject;
            DeliverTo(go, message, arg);
            Rigidbody2D body = own.attachedRigidbody;
            if (body != null && body.gameObject != go) DeliverTo(body.gameObject, message, arg);
        }

        static void DeliverTo(GameObject go, string message, object arg)
        {
            if (go == null || !go.InScene || (!go.activeInHierarchy && !message.EndsWith("Exit2D"))) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) EngineLoop.Message(c, message, arg);
        }
    }
}
