/*
 * Builds and serves one combined static mesh per shaft frame variant. Load clones the four frame
 * parts from ModularShaftParts under a dedicated root as inactive mesh sources. It then merges the
 * needed parts for each variant from FrameVariants into one mesh and stores an inactive GameObject
 * carrying it in a six-flag lookup. GetVariant later finds the stored object whose flags match a
 * requested variant. Load must finish before GetVariant is called, and it does nothing when the
 * ModularShafts toggle is off.
 */
using Timberborn.Coordinates;
using Timberborn.FeatureToggleSystem;
using Timberborn.PrefabOptimization;
using Timberborn.PrefabSystem;
using Timberborn.RootProviders;
using Timberborn.SingletonSystem;
using UnityEngine;
using UnityEngine.Rendering;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// This service is responsible for access to the shaft frame prefabs.
  /// Allows replacing prefabs at runtime with mods.
  ///
  /// Also combines the GameObject parts into a set of static meshes,
  /// one for each frame variant, matched later by the neighbors.
  /// </summary>
  internal class ModularShaftFrameService : ILoadableSingleton
  {
    private readonly RootObjectProvider _rootObjectProvider;
    private readonly PrefabService _prefabService;
    private readonly OptimizedPrefabInstantiator _optimizedPrefabInstantiator;
    /// <summary>
    /// Reused for every variant and cleared by Reset in BuildVariant, so builds must run one at a
    /// time.
    /// </summary>
    private readonly MeshBuilder _meshBuilder = new();

    private GameObject _shaftBase;
    private GameObject _shaftLowerFrame;
    private GameObject _shaftPlatform;
    private GameObject _shaftSideFrame;
    /// <summary>
    /// Keyed by six flags in the order Down, Left, Up, Right, Top, Bottom; GetVariant must pass
    /// them in the same order AddVariants uses.
    /// </summary>
    private readonly NeighboredValues6<GameObject> _frames = new();

    public ModularShaftFrameService(
      RootObjectProvider rootObjectProvider,
      PrefabService prefabService,
      OptimizedPrefabInstantiator optimizedPrefabInstantiator
    )
    {
      _rootObjectProvider = rootObjectProvider;
      _prefabService = prefabService;
      _optimizedPrefabInstantiator = optimizedPrefabInstantiator;
    }

    public void Load()
    {
      if (FeatureToggles.ModularShafts)
      {
        var modularShaftParts = _prefabService.GetSingle<ModularShaftParts>();
        var root = _rootObjectProvider.CreateRootObject(nameof(ModularShaftFrameService)).transform;

        _shaftBase = Instantiate(modularShaftParts.ShaftBase, root);
        _shaftLowerFrame = Instantiate(modularShaftParts.ShaftLowerFrame, root);
        _shaftPlatform = Instantiate(modularShaftParts.ShaftPlatform, root);
        _shaftSideFrame = Instantiate(modularShaftParts.ShaftSideFrame, root);

        foreach (var variant in FrameVariants.GetVariants())
        {
          // Kept inactive so the prebuilt variant is not rendered on its own; it only carries the
          // merged mesh and materials.
          var frameVariantGO = new GameObject(variant.GetName());
          frameVariantGO.SetActive(false);
          frameVariantGO.transform.SetParent(root);

          var variantMesh = BuildVariant(variant);
          frameVariantGO.AddComponent<MeshFilter>().sharedMesh = variantMesh.Mesh;
          frameVariantGO.AddComponent<MeshRenderer>().sharedMaterials = variantMesh.Materials;

          _frames.AddVariants(
            frameVariantGO,
            variant.Down,
            variant.Left,
            variant.Up,
            variant.Right,
            variant.Top,
            variant.Bottom
          );
        }
      }
    }

    public OrientedValue<GameObject> GetVariant(FrameVariant variant) =>
      _frames.GetMatch(variant.Down, variant.Left, variant.Up, variant.Right, variant.Top, variant.Bottom);

    private GameObject Instantiate(GameObject gameObject, Transform root)
    {
      var instantiatedGameObject = _optimizedPrefabInstantiator.Instantiate(gameObject, root);
      instantiatedGameObject.SetActive(false);
      return instantiatedGameObject;
    }

    private BuiltMesh BuildVariant(FrameVariant variant)
    {
      _meshBuilder.Reset(variant.GetName());
      AppendMesh(_shaftBase);

      // Each side flag adds the same side frame turned toward its side: Up as modelled, Right 90°,
      // Down 180° and Left 270° clockwise. For example, Up plus Right gives the base, one
      // unrotated side frame and one turned 90°.
      if (variant.Up) AppendMesh(_shaftSideFrame);
      if (variant.Down) AppendMesh(_shaftSideFrame, new OrientationTransform(Orientation.Cw180));
      if (variant.Left) AppendMesh(_shaftSideFrame, new OrientationTransform(Orientation.Cw270));
      if (variant.Right) AppendMesh(_shaftSideFrame, new OrientationTransform(Orientation.Cw90));
      if (variant.Bottom) AppendMesh(_shaftLowerFrame);
      if (variant.Top) AppendMesh(_shaftPlatform);

      // 32-bit indices let the merged mesh exceed 65,535 vertices.
      return _meshBuilder.Build(IndexFormat.UInt32);
    }

    private void AppendMesh(GameObject gameObject, ITransform transform = default)
    {
      // Expects the part's mesh on its first child, with both a MeshFilter and a MeshRenderer
      // there.
      var meshObject = gameObject.transform.GetChild(0);
      var meshFilter = meshObject.GetComponent<MeshFilter>();
      var meshRenderer = meshObject.GetComponent<MeshRenderer>();
      _meshBuilder.AppendMesh(
        mesh: meshFilter.sharedMesh,
        materials: meshRenderer.sharedMaterials,
        transform: transform ?? default(TranslationTransform)
      );
    }
  }
}
