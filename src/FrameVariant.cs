namespace Timberborn.ModularShafts
{
  /// <summary>
  /// The sides of a shaft frame: the four walls, given clockwise from Down as seen from above, and
  /// whether it faces up (Top) or down (Bottom).
  /// </summary>
  internal readonly record struct FrameVariant(
    bool Down,
    bool Left,
    bool Up,
    bool Right,
    bool Top,
    bool Bottom
  )
  {
    public static FrameVariant CreateVertical(bool down, bool left, bool up, bool right) =>
      new(down, left, up, right, false, false);

    public FrameVariant ToFacingUp() => this with { Top = true };

    public FrameVariant ToFacingDown() => this with { Bottom = true };

    public FrameVariant ToFacingUpAndDown() => this with { Top = true, Bottom = true };

    /// <summary>
    /// "Frame" followed by the letters of the sides present, e.g. FrameLUT.
    /// </summary>
    public string GetName() =>
      "Frame" + (Down ? "D" : "") + (Left ? "L" : "") + (Up ? "U" : "") + (Right ? "R" : "")
      + (Top ? "T" : "") + (Bottom ? "B" : "");
  }
}
