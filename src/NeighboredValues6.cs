using System.Collections.Generic;
using Timberborn.Coordinates;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Values stored under their six sides and under each clockwise turn of those sides.
  /// </summary>
  internal class NeighboredValues6<T>
  {
    private readonly Dictionary<(bool, bool, bool, bool, bool, bool), OrientedValue<T>> _values = new();

    /// <summary>
    /// Where a turn gives sides already stored, the first value stays.
    /// </summary>
    public void AddVariants(T value, bool down, bool left, bool up, bool right, bool top, bool bottom)
    {
      foreach (var orientation in new[] { Orientation.Cw0, Orientation.Cw90, Orientation.Cw180, Orientation.Cw270 })
      {
        _values.TryAdd((down, left, up, right, top, bottom), new OrientedValue<T>(value, orientation));
        // A clockwise turn takes Up to Right, Right to Down, Down to Left and Left to Up.
        (down, left, up, right) = (right, down, left, up);
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for sides never stored.
    /// </summary>
    public OrientedValue<T> GetMatch(bool down, bool left, bool up, bool right, bool top, bool bottom) =>
      _values[(down, left, up, right, top, bottom)];
  }
}
