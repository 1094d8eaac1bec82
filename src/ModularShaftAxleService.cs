/*
 * Exposes the axle prefabs held by the single ModularShaftParts prefab, which Load fetches once
 * from the prefab service; each property reads straight through to that component.
 */
using Timberborn.FeatureToggleSystem;
using Timberborn.PrefabSystem;
using Timberborn.SingletonSystem;
using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// This service is responsible for access to the shaft axle prefabs.
  /// Allows replacing prefabs at runtime with mods.
  /// </summary>
  internal class ModularShaftAxleService : ILoadableSingleton
  {
    private readonly PrefabService _prefabService;
    
    private ModularShaftParts _modularShaftParts;
    
    public ModularShaftAxleService(PrefabService prefabService) =>
      _prefabService = prefabService;

    public GameObject AxleVertical => _modularShaftParts.AxleVertical;
    public GameObject AxleSmall => _modularShaftParts.AxleSmall;
    public GameObject AxleMedium => _modularShaftParts.AxleMedium;
    public GameObject AxleLargeWithSmall => _modularShaftParts.AxleLargeWithSmall;
    public GameObject AxleLarge => _modularShaftParts.AxleLarge;
    public GameObject AxleDown => _modularShaftParts.AxleDown;
    
    /// <summary>
    /// Loads only when the ModularShafts feature toggle is set; otherwise _modularShaftParts stays
    /// null and reading any axle property throws, so the properties may be used only after Load has
    /// run with the toggle on.
    /// </summary>
    public void Load()
    {
      if (FeatureToggles.ModularShafts)
      {
        _modularShaftParts = _prefabService.GetSingle<ModularShaftParts>();
      }
    }
  }
}
