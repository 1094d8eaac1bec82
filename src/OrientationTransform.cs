using Timberborn.Coordinates;
using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Turns a vertex clockwise, seen from above, about the vertical axis: Cw90 takes Up (+z) to
  /// Right (+x).
  /// </summary>
  internal readonly record struct OrientationTransform(Orientation Orientation) : ITransform
  {
    public Vector3 Apply(Vector3 vertex) => Orientation switch
    {
      Orientation.Cw90 => new Vector3(vertex.z, vertex.y, -vertex.x),
      Orientation.Cw180 => new Vector3(-vertex.x, vertex.y, -vertex.z),
      Orientation.Cw270 => new Vector3(-vertex.z, vertex.y, vertex.x),
      _ => vertex,
    };
  }
}
