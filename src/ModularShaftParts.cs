/*
 * Holds the prefab references for modular shafts, assigned in the Unity inspector through
 * serialized fields and exposed read-only. Both services fetch it as a single prefab. The axle
 * service forwards its six axle parts, and the frame service clones its four shaft parts as mesh
 * sources, expecting each to keep its mesh on its first child.
 */
using Timberborn.BaseComponentSystem;
using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Base component holding the prefab parts of the modular shafts.
  /// </summary>
  internal class ModularShaftParts : BaseComponent
  {
    [SerializeField] private GameObject _axleVertical;

    [SerializeField] private GameObject _axleSmall;

    [SerializeField] private GameObject _axleMedium;

    [SerializeField] private GameObject _axleLargeWithSmall;

    [SerializeField] private GameObject _axleLarge;

    [SerializeField] private GameObject _axleDown;

    [SerializeField] private GameObject _shaftBase;

    [SerializeField] private GameObject _shaftLowerFrame;

    [SerializeField] private GameObject _shaftPlatform;

    [SerializeField] private GameObject _shaftSideFrame;
    
    public GameObject AxleVertical => _axleVertical;
    public GameObject AxleSmall => _axleSmall;
    public GameObject AxleMedium => _axleMedium;
    public GameObject AxleLargeWithSmall => _axleLargeWithSmall;
    public GameObject AxleLarge => _axleLarge;
    public GameObject AxleDown => _axleDown;
    public GameObject ShaftBase => _shaftBase;
    public GameObject ShaftLowerFrame => _shaftLowerFrame;
    public GameObject ShaftPlatform => _shaftPlatform;
    public GameObject ShaftSideFrame => _shaftSideFrame;
  }
}
