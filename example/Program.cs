using System;
using System.Linq;
using System.Reflection;
using Timberborn.FeatureToggleSystem;
using Timberborn.ModularShafts;
using Timberborn.PrefabOptimization;
using Timberborn.PrefabSystem;
using Timberborn.RootProviders;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Loads the parts prefab, creates both services, runs Load, prints
/// the axles and matches each layout given as an argument (letters of the sides present: DLURTB).
/// </summary>
internal static class Program
{
  private static void Main(string[] args)
  {
    FeatureToggles.ModularShafts = true;
    var prefabService = new PrefabService(LoadPartsPrefab());
    var frameService = CreateFrameService(prefabService);
    var axleService = new ModularShaftAxleService(prefabService);
    frameService.Load();
    axleService.Load();
    Console.WriteLine(string.Join(" ", new[]
    {
      axleService.AxleVertical, axleService.AxleSmall, axleService.AxleMedium,
      axleService.AxleLargeWithSmall, axleService.AxleLarge, axleService.AxleDown,
    }.Select(axle => axle.name)));
    foreach (var layout in args)
    {
      var frame = frameService.GetVariant(ParseLayout(layout));
      var mesh = frame.Value.GetComponent<MeshFilter>().sharedMesh;
      Console.WriteLine(
        $"{layout}: {frame.Value.name} {frame.Orientation}, {mesh.vertices.Length} vertices, {mesh.subMeshCount} materials");
    }
  }

  internal static ModularShaftFrameService CreateFrameService(PrefabService prefabService) =>
    new(new RootObjectProvider(), prefabService, new OptimizedPrefabInstantiator());

  internal static FrameVariant ParseLayout(string layout) =>
    new(layout.Contains('D'), layout.Contains('L'), layout.Contains('U'), layout.Contains('R'),
      layout.Contains('T'), layout.Contains('B'));

  /// <summary>
  /// The parts prefab, its serialized fields filled as the engine's loader would.
  /// </summary>
  internal static GameObject LoadPartsPrefab()
  {
    var prefab = new GameObject("ModularShaftParts");
    var parts = prefab.AddComponent<ModularShaftParts>();
    foreach (var field in typeof(ModularShaftParts).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
               .Where(field => field.IsDefined(typeof(SerializeField))))
    {
      field.SetValue(parts, CreatePart(field.Name.TrimStart('_')));
    }
    return prefab;
  }

  /// <summary>
  /// A blank placeholder part: its first child holds a quad and one material named after the part.
  /// The quad lies flat, but the side frame's stands at the Up edge (+z).
  /// </summary>
  private static GameObject CreatePart(string name)
  {
    var side = name == "shaftSideFrame";
    var mesh = new Mesh
    {
      name = name,
      vertices = new[] { (-1, 0), (1, 0), (1, 1), (-1, 1) }
        .Select(c => side ? new Vector3(c.Item1 / 4f, c.Item2, 0.5f) : new Vector3(c.Item1 / 2f, 0, c.Item2 - 0.5f))
        .ToArray(),
      subMeshCount = 1,
    };
    mesh.SetTriangles(new[] { 0, 1, 2, 0, 2, 3 }, 0);
    var part = new GameObject(name);
    var meshObject = new GameObject(name + "Mesh");
    meshObject.transform.SetParent(part.transform);
    meshObject.AddComponent<MeshFilter>().sharedMesh = mesh;
    meshObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = name } };
    return part;
  }
}
