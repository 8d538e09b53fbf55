/*
 * Wraps one electric probe from the shared engine singleton. BindComponent looks the component up
 * by id and, if it is a probe, stores it in two places: in elec_comp for the inherited members and
 * in probe for the probe-only calls. ChangePosition and the callback register and unregister calls
 * act only after a successful bind. Before that they log an error and do nothing.
 */
using System;
using Autofac;
using UnityEngine;
using Nd.Vlab.ElectrofieldEngine;
using ASETool;

namespace ASEVLabElectricFieldEngine
{
    /// <summary>
    /// Electric field probe component Action
    /// </summary>
    [Register(Singleton = false)]
    class ElectricProbeAction : BaseElectricfieldAction, IElectricProbeAction
    {
        /// <summary>
        /// Holds the same object as elec_comp once bound. It is kept with its probe type so that
        /// the probe-only members need no cast.
        /// </summary>
        ElectricProbeComponent probe;

        public override bool BindComponent(string compId)
        {
            if (string.IsNullOrEmpty(compId))
            {
                ColoredLogger.LogError(Color.cyan, $"ElectricProbeAction.BindComponent: compId is null or empty");
                return false;
            }

            var engine = Singleton<ElectricfieldEngine>.Instance;
            // The type pattern fails when no component has this id and also when the component is
            // another kind, such as a point charge. Either way any earlier binding is left
            // unchanged.
            if (engine.GetComponentById(compId) is ElectricProbeComponent p)
            {
                elec_comp = p;
                probe = p;
                return true;
            }

            ColoredLogger.LogError(Color.cyan, "ElectricProbeAction.BindComponent: GetComponent id {0} Failed or Not ElectricProbeComponent", compId);
            return false;
        }

        /// <summary>
        /// Dynamically change probe position
        /// </summary>
        public void ChangePosition(Vector3 pos)
        {
            if (probe != null)
            {
                ColoredLogger.LogDebug(Color.cyan, "ElectricfieldEngine ===>>> ElectricProbeAction.ChangePosition = {0}, Id = {1}", pos.ToString(), ID);
                probe.ChangePosition(pos);
            }
            else
            {
                ColoredLogger.LogError(Color.cyan, $"ElectricProbeAction.ChangePosition: BindComponent First!");
            }
        }

        /// <summary>
        /// Register electric field change callback
        /// </summary>
        public void RegisterElectricChangeCallback(Action<string, Vector3> callback)
        {
            if (probe != null)
            {
                // Subscribes straight to the probe's event. To remove the listener, the caller
                // must pass the same delegate instance to UnregisterElectricChangeCallback.
                probe.OnElectricChangedEvent += callback;
            }
            else
            {
                ColoredLogger.LogError(Color.cyan, $"ElectricProbeAction.RegisterElectricChangeCallback: BindComponent First!");
            }
        }

        /// <summary>
        /// Unregister electric field change callback
        /// </summary>
        public void UnregisterElectricChangeCallback(Action<string, Vector3> callback)
        {
            if (probe != null)
            {
                probe.OnElectricChangedEvent -= callback;
            }
            else
            {
                ColoredLogger.LogError(Color.cyan, $"ElectricProbeAction.UnregisterElectricChangeCallback: BindComponent First!");
            }
        }
    }
}
