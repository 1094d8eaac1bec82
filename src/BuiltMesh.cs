using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// A combined mesh and its materials, one per submesh.
  /// </summary>
  internal readonly record struct BuiltMesh(Mesh Mesh, Material[] Materials);
}
