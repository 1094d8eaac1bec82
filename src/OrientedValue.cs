using Timberborn.Coordinates;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// A value and the orientation to turn it by.
  /// </summary>
  internal readonly record struct OrientedValue<T>(T Value, Orientation Orientation);
}
