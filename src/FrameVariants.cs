/*
 * Lists the frame shapes a shaft can take: six base four-flag variants, each expanded lazily into
 * four forms (as is, facing up, facing down, facing up and down), giving 24 results in a fixed
 * order that the frame service walks to prebuild one mesh per variant.
 */
using System.Collections.Generic;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Utility class returning all possible corner variants of the shaft frame.
  /// </summary>
  internal static class FrameVariants
  {
    private static readonly List<FrameVariant> VerticalVariants = new()
    {
      // Box
      FrameVariant.CreateVertical(false, false, false, false),
      // Corner
      FrameVariant.CreateVertical(false, false, false, true),
      // L-Wall
      FrameVariant.CreateVertical(false, false, true, true),
      // U-Wall
      FrameVariant.CreateVertical(false, true, false, true),
      // T-Wall
      FrameVariant.CreateVertical(false, true, true, true),
      // X-Wall
      FrameVariant.CreateVertical(true, true, true, true),
    };
    
    public static IEnumerable<FrameVariant> GetVariants()
    {
      foreach (var variant in VerticalVariants)
      {
        yield return variant;
        yield return variant.ToFacingUp();
        yield return variant.ToFacingDown();
        yield return variant.ToFacingUpAndDown();
      }
    }
  }
}
