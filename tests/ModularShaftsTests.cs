/*
 * Checks the shaft module against the placeholder parts prefab that Program builds. The tests
 * cover the list of frame variants, the mesh builder, the matching of every side set to a stored
 * frame and turn, the axle parts, and the feature switch turned off. Walls reads a built frame's
 * walls back from its geometry, so a test can compare them with the sides it asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Timberborn.Coordinates;
using Timberborn.FeatureToggleSystem;
using Timberborn.ModularShafts;
using Timberborn.PrefabSystem;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

/// <summary>
/// One class, so that no two tests share the static feature switch at once.
/// </summary>
public class ModularShaftsTests
{
  /// <summary>
  /// xUnit makes a new instance for each test, so each test gets its own prefab.
  /// </summary>
  private readonly GameObject _prefab = Program.LoadPartsPrefab();

  private ModularShaftFrameService LoadFrames(bool featureOn, PrefabService prefabService)
  {
    FeatureToggles.ModularShafts = featureOn;
    var frameService = Program.CreateFrameService(prefabService);
    frameService.Load();
    return frameService;
  }

  /// <summary>
  /// Whether side-frame vertices (the only ones above the floor) stand at Down, Left, Up, Right.
  /// </summary>
  private static bool[] Walls(GameObject frame, Orientation orientation)
  {
    // Only the side-frame quads reach y = 1, at their top edge, so these are wall vertices. They
    // are turned by the match's orientation to where the frame would stand.
    var walls = frame.GetComponent<MeshFilter>().sharedMesh.vertices.Where(vertex => vertex.y == 1)
      .Select(new OrientationTransform(orientation).Apply).ToList();
    // Side 0 (Down) tests z = -0.5, 1 (Left) x = -0.5, 2 (Up) z = 0.5 and 3 (Right) x = 0.5. For
    // example, an unturned side frame sits at z = 0.5 and counts as Up, and Cw180 moves it to z =
    // -0.5, which counts as Down.
    return new[] { -0.5f, -0.5f, 0.5f, 0.5f }
      .Select((edge, side) => walls.Any(vertex => (side % 2 == 0 ? vertex.z : vertex.x) == edge)).ToArray();
  }

  [Fact]
  public void VariantsAreSixLayoutsInFourFormsWithDistinctNames()
  {
    var variants = FrameVariants.GetVariants().ToList();

    // 24 is six wall layouts times four forms: neither, Top, Bottom, or both.
    Assert.Equal(24, variants.Count);
    Assert.Equal(24, variants.Select(variant => variant.GetName()).Distinct().Count());
    Assert.Equal(6, variants.Select(variant => variant with { Top = false, Bottom = false }).Distinct().Count());
  }

  [Fact]
  public void LoadCombinesThePartsOfEachVariantIntoOneMesh()
  {
    var frame = LoadFrames(true, new PrefabService(_prefab)).GetVariant(Program.ParseLayout("DLURTB")).Value;
    var mesh = frame.GetComponent<MeshFilter>().sharedMesh;

    Assert.False(frame.activeSelf);
    // Seven quads of 4 vertices: the four walls, which share one part and its material, plus three
    // other quads. That also gives the 4 materials checked next.
    Assert.Equal(28, mesh.vertices.Length);
    Assert.Equal(4, frame.GetComponent<MeshRenderer>().sharedMaterials.Length);
    Assert.Equal(IndexFormat.UInt32, mesh.indexFormat);
    Assert.Equal(new[] { true, true, true, true }, Walls(frame, Orientation.Cw0));
  }

  [Fact]
  public void BuilderResetsAndSharesASubmeshPerMaterial()
  {
    var builder = new MeshBuilder();
    var materials = new[] { new Material() };
    var mesh = new Mesh { vertices = new Vector3[3], subMeshCount = 1 };
    mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
    builder.Reset("old");
    builder.AppendMesh(mesh, materials, default(TranslationTransform));
    builder.Reset("new");
    builder.AppendMesh(mesh, materials, default(TranslationTransform));
    // The earlier append was cleared by Reset. Otherwise these indices would start at 3. Each
    // append uses the same material, so the second copy's triangle becomes 3,4,5 in the same
    // submesh.
    builder.AppendMesh(mesh, materials, default(TranslationTransform));

    var built = builder.Build(IndexFormat.UInt16);

    Assert.Equal("new", built.Mesh.name);
    Assert.Equal(materials, built.Materials);
    Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, built.Mesh.GetTriangles(0));
  }

  [Fact]
  public void EverySideSetMatchesAFrameTurnedOntoItsSides()
  {
    var frameService = LoadFrames(true, new PrefabService(_prefab));
    var down = frameService.GetVariant(Program.ParseLayout("D"));
    // Cw90 takes Right (+x) to Down (-z), so a frame with only a Right wall, turned, covers a lone
    // Down wall.
    Assert.Equal(("FrameR", Orientation.Cw90), (down.Value.name, down.Orientation));

    // All 2^6 side sets. Bit i of sides picks letter i of "DLURTB", so for example sides = 5
    // (binary 101) asks for "DU".
    for (var sides = 0; sides < 64; sides++)
    {
      var asked = Program.ParseLayout(new string("DLURTB".Where((_, bit) => (sides >> bit & 1) == 1).ToArray()));
      var match = frameService.GetVariant(asked);
      var materials = match.Value.GetComponent<MeshRenderer>().sharedMaterials.Select(material => material.name);

      Assert.Equal(new[] { asked.Down, asked.Left, asked.Up, asked.Right }, Walls(match.Value, match.Orientation));
      // Top and Bottom are not turned, so they must show directly as the platform and lower-frame
      // parts among the materials.
      Assert.Equal(asked.Top, materials.Contains("shaftPlatform"));
      Assert.Equal(asked.Bottom, materials.Contains("shaftLowerFrame"));
    }
  }

  [Fact]
  public void AxlesAreThePrefabsAxleParts()
  {
    FeatureToggles.ModularShafts = true;
    var parts = _prefab.GetComponent<ModularShaftParts>();
    var axles = new ModularShaftAxleService(new PrefabService(_prefab));
    axles.Load();

    Assert.Equal(
      new[] { parts.AxleVertical, parts.AxleSmall, parts.AxleMedium, parts.AxleLargeWithSmall, parts.AxleLarge, parts.AxleDown },
      new[] { axles.AxleVertical, axles.AxleSmall, axles.AxleMedium, axles.AxleLargeWithSmall, axles.AxleLarge, axles.AxleDown });
  }

  [Fact]
  public void FeatureOffReadsNoPartsAndStoresNoFrame()
  {
    // Without prefabs, GetSingle throws if either Load reads the parts.
    var noPrefabs = new PrefabService();
    var frameService = LoadFrames(false, noPrefabs);
    var axles = new ModularShaftAxleService(noPrefabs);
    axles.Load();

    Assert.Throws<NullReferenceException>(() => axles.AxleVertical);
    // The empty layout is matched when the feature is on, as in the loop above, so this key is
    // missing only because nothing was stored.
    Assert.Throws<KeyNotFoundException>(() => frameService.GetVariant(Program.ParseLayout("")));
  }
}
