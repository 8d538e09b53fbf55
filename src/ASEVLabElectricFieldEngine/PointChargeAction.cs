/*
 * Binds a point charge from the shared engine by id into the base class's elec_comp. The inherited
 * ID, Type and ChangeProperty then act on it, and the class adds no members of its own.
 */
using System;
using Autofac;
using UnityEngine;
using Nd.Vlab.ElectrofieldEngine;
using ASETool;

namespace ASEVLabElectricFieldEngine
{
    /// <summary>
    /// Point charge component Action
    /// </summary>
    [Register(Singleton = false)]
    class PointChargeAction : BaseElectricfieldAction, IPointChargeAction
    {
        public override bool BindComponent(string compId)
        {
            if (string.IsNullOrEmpty(compId))
            {
                ColoredLogger.LogError(Color.cyan, $"PointChargeAction.BindComponent: compId is null or empty");
                return false;
            }

            var engine = Singleton<ElectricfieldEngine>.Instance;
            // A failed lookup, or a component that is not a point charge, leaves any earlier
            // binding in place.
            if (engine.GetComponentById(compId) is PointChargeComponent pc)
            {
                elec_comp = pc;
                return true;
            }

            ColoredLogger.LogError(Color.cyan, "PointChargeAction.BindComponent: GetComponent id {0} Failed or Not PointChargeComponent", compId);
            return false;
        }
    }
}
