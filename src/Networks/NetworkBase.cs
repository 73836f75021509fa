using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Networks;

/// <summary>
/// A lighting network the show player sends to. Two networks are equal when they are of the same
/// kind, have the same <see cref="Id"/> and hold the same values; the hash code uses the Id only.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type")]
[JsonDerivedType(typeof(RALLEREXSerialNetwork), "RALLEREXSerial")]
[JsonDerivedType(typeof(DMXSerialNetwork), "DMXSerial")]
[JsonDerivedType(typeof(E131Network), "E131")]
[JsonDerivedType(typeof(ArtNetNetwork), "ArtNet")]
public abstract class NetworkBase : ObservableObject
{
    /// <summary>
    /// Creates a network with a fresh Id.
    /// </summary>
    protected NetworkBase()
    {
        Id = Guid.NewGuid();
    }

    /// <summary>
    /// Copies the Id of <paramref name="other"/>.
    /// </summary>
    protected NetworkBase(NetworkBase other)
    {
        ArgumentNullException.ThrowIfNull(other);
        Id = other.Id;
    }

    /// <summary>
    /// Identity of the network; kept by copies, so a copy matches its original by Id.
    /// </summary>
    public Guid Id { get; init; }

    /// <summary>
    /// A copy of the same runtime type and Id, sharing nothing with this one.
    /// </summary>
    public abstract NetworkBase DeepClone();

    /// <summary>
    /// Compares the values of the concrete kind; <paramref name="other"/> has this runtime type.
    /// </summary>
    protected abstract bool ValuesEqual(NetworkBase other);

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        return obj is NetworkBase other
               && other.GetType() == GetType()
               && other.Id == Id
               && ValuesEqual(other);
    }

    public override int GetHashCode() => Id.GetHashCode();
}
