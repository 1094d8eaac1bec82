using Timberborn.BaseComponentSystem;
using Timberborn.BlockObjectModelSystem;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// The base component spec updating the model on the shafts when certain conditions are met.
  /// </summary>
  internal class ModularShaftModelUpdaterSpec : BaseComponent
  {
  }
}
