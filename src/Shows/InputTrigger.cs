using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// A hardware input that starts something: the input <see cref="InputNumber"/> of unit
/// <see cref="UnitId"/> on RALLEREX network <see cref="Network"/>.
/// </summary>
public sealed class InputTrigger : ObservableObject
{
    private byte _network;
    private int _unitId = 1;
    private short _inputNumber = 1;
    private string _name = string.Empty;

    /// <summary>Creates a trigger on network 0, unit 1, input 1.</summary>
    public InputTrigger()
    {
    }

    /// <summary>Copies a trigger.</summary>
    public InputTrigger(InputTrigger other)
    {
        _network = other._network;
        _unitId = other._unitId;
        _inputNumber = other._inputNumber;
        _name = other._name;
    }

    /// <summary>Gets or sets the RALLEREX network number.</summary>
    public byte Network
    {
        get => _network;
        set => SetProperty(ref _network, value);
    }

    /// <summary>Gets or sets the unit id on the network.</summary>
    public int UnitId
    {
        get => _unitId;
        set => SetProperty(ref _unitId, value);
    }

    /// <summary>Gets or sets the input number on the unit.</summary>
    public short InputNumber
    {
        get => _inputNumber;
        set => SetProperty(ref _inputNumber, value);
    }

    /// <summary>Gets or sets the name shown to the user.</summary>
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value ?? string.Empty);
    }

    /// <summary>Returns whether both triggers have the same network, unit, input and name.</summary>
    public bool ValueEquals(InputTrigger? other)
    {
        return other is not null && Network == other.Network && UnitId == other.UnitId
            && InputNumber == other.InputNumber && string.Equals(Name, other.Name, StringComparison.Ordinal);
    }

    /// <summary>Returns whether both triggers name the same hardware input (network, unit, input).</summary>
    public bool IsSameInput(InputTrigger other) => Network == other.Network && UnitId == other.UnitId && InputNumber == other.InputNumber;

    /// <inheritdoc />
    public override string ToString() => $"{Name} (network {Network}, unit {UnitId}, input {InputNumber})";
}
