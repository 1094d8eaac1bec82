/*
 * Gathers the vertices of many part meshes and sorts their triangles into one list per material,
 * then packs them into a single mesh. Call Reset first, then AppendMesh for each part, then Build.
 * Each append shifts the part's triangle indices by the number of vertices already held. Build
 * copies the lists, so the builder keeps its state until the next Reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Combines part meshes into one mesh with a submesh per material.
  /// </summary>
  internal class MeshBuilder
  {
    private readonly List<Vector3> _vertices = new();
    private readonly List<Material> _materials = new();
    /// <summary>
    /// Runs in parallel with _materials: the triangles at index i are drawn with material i.
    /// </summary>
    private readonly List<List<int>> _triangles = new();
    private string _name;

    public void Reset(string name)
    {
      _name = name;
      _vertices.Clear();
      _materials.Clear();
      _triangles.Clear();
    }

    /// <summary>
    /// Appends the transformed vertices, and each submesh's triangles to the submesh of its material.
    /// </summary>
    public void AppendMesh(Mesh mesh, Material[] materials, ITransform transform)
    {
      // Triangle indices are local to the part. For example, with 4 vertices already held, a part
      // triangle 0,1,2 is stored as 4,5,6.
      var offset = _vertices.Count;
      _vertices.AddRange(mesh.vertices.Select(transform.Apply));
      for (var submesh = 0; submesh < mesh.subMeshCount; submesh++)
      {
        // Parts that use an equal material add to that material's submesh rather than opening a
        // new one.
        var index = _materials.IndexOf(materials[submesh]);
        if (index < 0)
        {
          index = _materials.Count;
          _materials.Add(materials[submesh]);
          _triangles.Add(new List<int>());
        }
        _triangles[index].AddRange(mesh.GetTriangles(submesh).Select(vertex => vertex + offset));
      }
    }

    public BuiltMesh Build(IndexFormat indexFormat)
    {
      var mesh = new Mesh
      {
        name = _name,
        indexFormat = indexFormat,
        vertices = _vertices.ToArray(),
        subMeshCount = _triangles.Count,
      };
      // The submesh slots exist only once subMeshCount has been set above.
      for (var submesh = 0; submesh < _triangles.Count; submesh++)
      {
        mesh.SetTriangles(_triangles[submesh].ToArray(), submesh);
      }
      return new BuiltMesh(mesh, _materials.ToArray());
    }
  }
}
