/*
 * Tests drive the agent components against one shared electric field engine and check fields by
 * Coulomb's law with the constant K. Each test records the IDs it creates through Create, and
 * Dispose, which xUnit calls after each test on that test's own class instance, destroys them, so
 * a test starts with no charges left by another. Fields are read through the engine agent, and
 * probe events through C# or Lua callbacks.
 */
using System;
using System.Collections.Generic;
using AgentSystem;
using AgentSystemExtension;
using NLua;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test a job, through the agent components as the program joins them. The engine is one
    /// singleton, so each test destroys what it creates, and the tests of this class run one by one.
    /// </summary>
    public class AgentComponentTests : IDisposable
    {
        /// <summary>
        /// Coulomb's constant k in N·m²/C²
        /// </summary>
        const double K = 8.9875517923e9;

        /// <summary>
        /// A new agent per test instance, but the last test shows that components created through
        /// any engine agent land in the same engine.
        /// </summary>
        readonly AgentComponent_ElectricFieldEngine engine = new AgentComponent_ElectricFieldEngine();
        readonly List<string> created = new List<string>();

        string Create(int compType, string properties)
        {
            string id = engine.CreateElectricComponent(compType, properties);
            created.Add(id);
            return id;
        }

        /// <summary>
        /// The double overload of Assert.Equal takes 1e-3 as an absolute tolerance in N/C; K·1e-9
        /// is about 8.988 N/C, so the float field must match to roughly four significant digits.
        /// </summary>
        static void AssertField(double x, double y, double z, Vector3 field)
        {
            Assert.Equal(x, field.x, 1e-3);
            Assert.Equal(y, field.y, 1e-3);
            Assert.Equal(z, field.z, 1e-3);
        }

        /// <summary>
        /// Last made, first destroyed, so that no probe outlives the charges around it
        /// </summary>
        public void Dispose()
        {
            created.Reverse();
            created.ForEach(id => engine.DestroyElectricComponent(id));
        }

        [Fact]
        public void CreateGivesDistinctIdsAndEmptyForUnknownType()
        {
            string charge = Create(1, "{\"charge\": 1e-9}");
            string probe = Create(2, "{\"position\": {\"x\": 1, \"y\": 0, \"z\": 0}}");

            Assert.NotEmpty(charge);
            Assert.NotEmpty(probe);
            Assert.NotEqual(charge, probe);
            Assert.Equal("", engine.CreateElectricComponent(3, "{}"));
        }

        [Fact]
        public void FieldIsCoulombSumOfCharges()
        {
            Create(1, "{\"charge\": 1e-9}");
            Create(1, "{\"charge\": -2e-9, \"position\": {\"x\": 0, \"y\": 2, \"z\": 0}}");

            // At (1, 0, 0): 1 m from the first charge along x, and (1, -2, 0) from the second.
            double second = K * -2e-9 / Math.Pow(5, 1.5);
            // The first charge has no position, so it sits at the origin. The second is at
            // distance √5 with offset (1, -2, 0), so k·q/√5³ ≈ -1.608 scales dx = 1 and dy = -2;
            // the expected field is about (7.380, 3.216, 0).
            AssertField(K * 1e-9 + second, -2 * second, 0, engine.GetElectricField(new Vector3(1, 0, 0)));
        }

        [Fact]
        public void DestroyedChargeLeavesTheField()
        {
            string charge = Create(1, "{\"charge\": 1e-9}");

            Assert.True(engine.DestroyElectricComponent(charge));
            // Zero only holds because no other test's charge is alive, hence the serial runs.
            AssertField(0, 0, 0, engine.GetElectricField(new Vector3(1, 0, 0)));
            Assert.False(engine.DestroyElectricComponent(charge));
        }

        [Fact]
        public void PointChargeAgentBindsOnlyPointCharges()
        {
            var agent = new AgentComponent_PointChargeAction();
            string charge = Create(1, "");
            string probe = Create(2, "");

            // An unbound agent reports the empty ID and type -1.
            Assert.Equal("", agent.ID);
            Assert.Equal(-1, agent.Type);
            Assert.False(agent.BindComponent(probe));
            Assert.False(agent.BindComponent("unknown"));
            Assert.False(agent.BindComponent(""));
            Assert.True(agent.BindComponent(charge));
            Assert.Equal(charge, agent.ID);
            Assert.Equal(1, agent.Type);
        }

        [Fact]
        public void ChangePropertyChangesTheField()
        {
            var agent = new AgentComponent_PointChargeAction();
            var at = new Vector3(2, 0, 0);
            // Before any bind there is no component to change, so the call fails.
            Assert.False(agent.ChangeProperty("{\"charge\": 1e-9}"));
            agent.BindComponent(Create(1, "{\"charge\": 1e-9}"));

            Assert.True(agent.ChangeProperty("{\"charge\": 4e-9}"));
            // The charge is still at the origin, 2 m from the point: k·4e-9/2² equals k·1e-9.
            AssertField(K * 1e-9, 0, 0, engine.GetElectricField(at));
            Assert.True(agent.ChangeProperty("{\"position\": {\"x\": 1, \"y\": 0, \"z\": 0}}"));
            AssertField(K * 4e-9, 0, 0, engine.GetElectricField(at));
            Assert.True(agent.ChangeProperty("{\"enabled\": false}"));
            AssertField(0, 0, 0, engine.GetElectricField(at));

            Assert.False(agent.ChangeProperty(""));
            // Truncated JSON is rejected whole, so its enabled: true is not applied and the field
            // stays zero.
            Assert.False(agent.ChangeProperty("{\"enabled\": true, \"charge\": "));
            AssertField(0, 0, 0, engine.GetElectricField(at));
        }

        [Fact]
        public void ProbeCallsBackWithItsFieldUntilUnregistered()
        {
            var charge = new AgentComponent_PointChargeAction();
            charge.BindComponent(Create(1, "{\"charge\": 1e-9}"));
            var probe = new AgentComponent_ElectricfieldProbe();
            Assert.True(probe.BindComponent(Create(2, "")));
            var calls = new List<(string id, Vector3 field)>();
            Action<string, Vector3> callback = (id, field) => calls.Add((id, field));

            probe.RegisterElectricChangeCallback(callback);
            // The probe starts on the charge at the origin, where the charge is left out and the
            // field is zero, so creation raised no event; this move gives k·1e-9 along x.
            probe.ChangePosition(new Vector3(1, 0, 0));
            probe.ChangePosition(0, 2, 0);
            // Changing the charge alone fires the probe, since every property change updates all
            // probes: k·2e-9/2² along y.
            charge.ChangeProperty("{\"charge\": 2e-9}");
            probe.UnregisterElectricChangeCallback(callback);
            // No call after unregistering, so three calls in all.
            probe.ChangePosition(3, 0, 0);

            Assert.Equal(3, calls.Count);
            Assert.All(calls, call => Assert.Equal(probe.ID, call.id));
            AssertField(K * 1e-9, 0, 0, calls[0].field);
            AssertField(0, K * 1e-9 / 4, 0, calls[1].field);
            AssertField(0, K * 2e-9 / 4, 0, calls[2].field);
        }

        [Fact]
        public void LuaCallbackGetsOwnerTableIdAndField()
        {
            using (var lua = new Lua())
            {
                lua.NewTable("agent");
                var probe = new AgentComponent_ElectricfieldProbe { Owner = new Agent { insTable = lua.GetTable("agent") } };
                Create(1, "{\"charge\": 1e-9}");
                probe.BindComponent(Create(2, ""));
                // DoString returns the chunk's results as an array; the function is the first.
                var callback = (LuaFunction)lua.DoString(
                    "calls = 0; return function(self, id, field) calls = calls + 1; isAgent = self == agent; gotId = id; fieldX = field.x end")[0];

                // Binding again replaces the earlier listener instead of adding one.
                probe.BindFieldChangeCallback(callback);
                probe.BindFieldChangeCallback(callback);
                probe.ChangePosition(1, 0, 0);

                // Lua numbers come back as double, so the count is compared to 1d.
                Assert.Equal(1d, lua["calls"]);
                // The callback's self is the owner agent's Lua table.
                Assert.Equal(true, lua["isAgent"]);
                Assert.Equal(probe.ID, lua["gotId"]);
                Assert.Equal(K * 1e-9, (double)lua["fieldX"], 1e-3);
            }
        }

        [Fact]
        public void ContainerGivesEachProbeAgentItsOwnActionAndEngineAgentsOneEngine()
        {
            var first = new AgentComponent_ElectricfieldProbe();
            var second = new AgentComponent_ElectricfieldProbe();
            string firstProbe = Create(2, "");
            string secondProbe = Create(2, "");
            var otherEngine = new AgentComponent_ElectricFieldEngine();

            first.BindComponent(firstProbe);
            second.BindComponent(secondProbe);
            // A charge made through a second engine agent shows in the first agent's field below,
            // proving they share one engine.
            created.Add(otherEngine.CreateElectricComponent(1, "{\"charge\": 1e-9}"));

            // Each agent reports the probe it bound, not the one bound last.
            Assert.Equal(firstProbe, first.ID);
            Assert.Equal(secondProbe, second.ID);
            AssertField(K * 1e-9, 0, 0, engine.GetElectricField(new Vector3(1, 0, 0)));
        }
    }
}
