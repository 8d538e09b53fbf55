// Stand-in for the electric field engine (Nd.Vlab.ElectrofieldEngine), which is not published: a
// small working replacement that computes fields by Coulomb's law from the components it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Nd.Vlab.ElectrofieldEngine
{
    /// <summary>
    /// A component of the engine, made by ElectricfieldEngine.CreateComponent
    /// </summary>
    public abstract class BaseElectricComponent
    {
        /// <summary>
        /// The JSON keys that ChangeProperty takes; a key left out is null and keeps its value
        /// </summary>
        protected class Properties
        {
            public Vector3? position;
            public double? charge;
            public bool? enabled;
        }

        internal ElectricfieldEngine engine;

        public string Id { get; internal set; }

        /// <summary>
        /// 1 for a point charge, 2 for a probe (the values of ElectricType)
        /// </summary>
        public abstract int Type { get; }

        public Vector3 Position { get; protected set; }

        public bool Enabled { get; private set; } = true;

        /// <summary>
        /// Applies a JSON object of properties; malformed JSON, or JSON that is not an object,
        /// returns false and changes nothing
        /// </summary>
        public bool ChangeProperty(string json)
        {
            Properties props;
            try
            {
                props = JsonConvert.DeserializeObject<Properties>(json);
            }
            catch (JsonException)
            {
                return false;
            }
            if (props == null)
            {
                return false;
            }
            Apply(props);
            engine.UpdateProbes();
            return true;
        }

        protected virtual void Apply(Properties props)
        {
            Position = props.position ?? Position;
            Enabled = props.enabled ?? Enabled;
        }
    }

    /// <summary>
    /// A point charge
    /// </summary>
    public class PointChargeComponent : BaseElectricComponent
    {
        public override int Type => 1;

        /// <summary>
        /// Charge q in coulombs
        /// </summary>
        public double Charge { get; private set; }

        protected override void Apply(Properties props)
        {
            base.Apply(props);
            Charge = props.charge ?? Charge;
        }
    }

    /// <summary>
    /// A probe that reports the field at its position
    /// </summary>
    public class ElectricProbeComponent : BaseElectricComponent
    {
        /// <summary>
        /// The field at the probe when last updated while enabled
        /// </summary>
        Vector3 field;

        public override int Type => 2;

        /// <summary>
        /// Raised with (Id, field at the probe) each time that field changes
        /// </summary>
        public event Action<string, Vector3> OnElectricChangedEvent;

        public void ChangePosition(Vector3 pos)
        {
            Position = pos;
            engine.UpdateProbes();
        }

        internal void Update()
        {
            Vector3 now = engine.GetElectricField(Position);
            if (Enabled && (now.x != field.x || now.y != field.y || now.z != field.z))
            {
                field = now;
                OnElectricChangedEvent?.Invoke(Id, now);
            }
        }
    }

    /// <summary>
    /// Holds the components and computes the field of the enabled point charges
    /// </summary>
    public class ElectricfieldEngine
    {
        /// <summary>
        /// Coulomb's constant k in N·m²/C²
        /// </summary>
        const double K = 8.9875517923e9;

        readonly Dictionary<string, BaseElectricComponent> components = new Dictionary<string, BaseElectricComponent>();
        int lastId;

        public T CreateComponent<T>() where T : BaseElectricComponent, new()
        {
            var comp = new T { engine = this, Id = $"{typeof(T).Name}#{++lastId}" };
            components.Add(comp.Id, comp);
            UpdateProbes();
            return comp;
        }

        /// <summary>
        /// Null when the ID is unknown
        /// </summary>
        public BaseElectricComponent GetComponentById(string id)
        {
            components.TryGetValue(id, out var comp);
            return comp;
        }

        /// <summary>
        /// False for an unknown or already destroyed ID
        /// </summary>
        public bool DestroyComponent(string id)
        {
            if (id == null || !components.Remove(id))
            {
                return false;
            }
            UpdateProbes();
            return true;
        }

        /// <summary>
        /// Sum of k·q·(pos − p)/|pos − p|³ over the enabled point charges; a charge at pos is left out
        /// </summary>
        public Vector3 GetElectricField(Vector3 pos)
        {
            double x = 0, y = 0, z = 0;
            foreach (var pc in components.Values.OfType<PointChargeComponent>().Where(c => c.Enabled))
            {
                double dx = pos.x - pc.Position.x, dy = pos.y - pc.Position.y, dz = pos.z - pc.Position.z;
                double r2 = dx * dx + dy * dy + dz * dz;
                if (r2 > 0)
                {
                    double f = K * pc.Charge / (r2 * Math.Sqrt(r2));
                    x += f * dx;
                    y += f * dy;
                    z += f * dz;
                }
            }
            return new Vector3((float)x, (float)y, (float)z);
        }

        /// <summary>
        /// Lets every probe raise its event if its field changed; a copy, since a handler may
        /// create or destroy components
        /// </summary>
        internal void UpdateProbes()
        {
            foreach (var probe in components.Values.OfType<ElectricProbeComponent>().ToList())
            {
                probe.Update();
            }
        }
    }
}
