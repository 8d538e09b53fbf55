-- Sample agent script: two point charges, a probe, and the failures the plug-in reports.
local q1 = engine:CreateElectricComponent(1, '{"charge": 1e-9, "position": {"x": 0, "y": 0, "z": 0}}')
local q2 = engine:CreateElectricComponent(1, '{"charge": -2e-9, "position": {"x": 3, "y": 0, "z": 0}}')
local p = engine:CreateElectricComponent(2, '{"position": {"x": 1, "y": 1, "z": 0}}')

print("bind charge:", charge:BindComponent(q1), charge.ID, charge.Type)
print("bind probe:", probe:BindComponent(p), probe.ID, probe.Type)

print("field at (1, 0, 0):", engine:GetElectricField(Vector3(1, 0, 0)):ToString())
print("field at (0, 2, 0):", engine:GetElectricField(Vector3(0, 2, 0)):ToString())

probe:BindFieldChangeCallback(function(self, id, field)
    print("callback:", self == agent, id, field:ToString())
end)

print("move probe to (1, 0, 0)")
probe:ChangePosition(Vector3(1, 0, 0))
print("move probe to (2, 0, 0)")
probe:ChangePosition(2, 0, 0)
print("change charge:", charge:ChangeProperty('{"charge": 4e-9}'))
print("destroy second charge:", engine:DestroyElectricComponent(q2))

print("create type 3:", '"' .. engine:CreateElectricComponent(3, "") .. '"')
print("change with empty JSON:", charge:ChangeProperty(""))
print("bind charge to the probe:", charge:BindComponent(p))
