using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Maps a vertex of a part onto its place in a combined mesh.
  /// </summary>
  internal interface ITransform
  {
    Vector3 Apply(Vector3 vertex);
  }
}
