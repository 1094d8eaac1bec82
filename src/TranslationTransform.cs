using UnityEngine;

namespace Timberborn.ModularShafts
{
  /// <summary>
  /// Moves a vertex by the translation; the default moves nothing.
  /// </summary>
  internal readonly record struct TranslationTransform(Vector3 Translation) : ITransform
  {
    public Vector3 Apply(Vector3 vertex) => vertex + Translation;
  }
}
