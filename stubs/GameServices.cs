// Stand-in for the game's own services, which these machines lack: prefabs, singletons, feature
// toggles, coordinates and root objects, with only the members that the module and the start call.
using System.Linq;
using UnityEngine;

namespace Timberborn.BaseComponentSystem
{
  public class BaseComponent : Component
  {
  }
}

namespace Timberborn.BlockObjectModelSystem
{
}

namespace Timberborn.Coordinates
{
  public enum Orientation
  {
    Cw0,
    Cw90,
    Cw180,
    Cw270,
  }
}

namespace Timberborn.FeatureToggleSystem
{
  public static class FeatureToggles
  {
    public static bool ModularShafts;
  }
}

namespace Timberborn.PrefabOptimization
{
  public class OptimizedPrefabInstantiator
  {
    public GameObject Instantiate(GameObject prefab, Transform parent) => Object.Instantiate(prefab, parent);
  }
}

namespace Timberborn.PrefabSystem
{
  public class PrefabService
  {
    private readonly GameObject[] _prefabs;

    public PrefabService(params GameObject[] prefabs) => _prefabs = prefabs;

    /// <summary>
    /// The component T of the one prefab that has it.
    /// </summary>
    public T GetSingle<T>() =>
      _prefabs.Select(prefab => prefab.GetComponent<T>()).Single(component => component != null);
  }
}

namespace Timberborn.RootProviders
{
  public class RootObjectProvider
  {
    public GameObject CreateRootObject(string name) => new(name);
  }
}

namespace Timberborn.SingletonSystem
{
  public interface ILoadableSingleton
  {
    void Load();
  }
}
