using Autofac;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nd.Vlab.ElectrofieldEngine;
using ASETool;

namespace ASEVLabElectricFieldEngine
{
    /// <summary>
    /// Electric field engine global service action
    /// </summary>
    [Register(Singleton = true)]
    class ElectricFieldEngineAction : IElectricFieldEngineAction
    {
        /// <summary>
        /// Captured once at construction. This class is a registered singleton, so every creation
        /// and query goes through the same engine.
        /// </summary>
        ElectricfieldEngine engine = Singleton<ElectricfieldEngine>.Instance;

        /// <summary>
        /// Dynamically create electric field component
        /// </summary>
        /// <param name="compType">Component type: 1=PointCharge, 2=ElectricProbe</param>
        /// <param name="properties">Initial property JSON</param>
        /// <returns>Component ID, returns empty on failure</returns>
        public string CreateElectricComponent(int compType, string properties)
        {
            ColoredLogger.LogDebug(Color.cyan, "ElectricFieldEngineAction.CreateElectricComponent: compType = {0}, properties = {1}", compType, properties);

            BaseElectricComponent comp;
            // Uses the numeric values of the ElectricType enum
            switch (compType)
            {
                // These case values come from ElectricType, so they stay in step with the 1 and 2
                // documented for compType.
                case (int)ElectricType.PointCharge:
                    comp = engine.CreateComponent<PointChargeComponent>();
                    break;
                case (int)ElectricType.ElectricProbe:
                    comp = engine.CreateComponent<ElectricProbeComponent>();
                    break;
                default:
                    ColoredLogger.LogError(Color.cyan, "ElectricFieldEngineAction.CreateElectricComponent: compType {0} not supported", compType);
                    // The empty string is the failure signal callers must check for; no component
                    // has been created at this point.
                    return "";
            }

            if (!string.IsNullOrEmpty(properties))
            {
                // The result of ChangeProperty is ignored. The component stays created and its ID
                // is still returned even if the JSON was not applied.
                comp.ChangeProperty(properties);
            }

            return comp.Id;
        }

        /// <summary>
        /// Dynamically destroy electric field component
        /// </summary>
        public bool DestroyElectricComponent(string compId)
        {
            ColoredLogger.LogDebug(Color.cyan, "ElectricFieldEngineAction.DestroyElectricComponent: compId = {0}", compId);
            return engine.DestroyComponent(compId);
        }

        /// <summary>
        /// Get electric field strength at the specified location
        /// </summary>
        public Vector3 GetElectricField(Vector3 pos)
        {
            return engine.GetElectricField(pos);
        }
    }
}
