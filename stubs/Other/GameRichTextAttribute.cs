// Stand-in for the GameRichText editor attribute (an inspector decoration from an outside tool, not
// to be had here): Day09 and Day10 mark fields `[SerializeField, GameRichText]`. It has no effect.
// Global namespace, because Day10 uses it without `using SETUtil;`.
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public sealed class GameRichTextAttribute : Attribute
{
}
