/*
 * Holds one format string whose {0} takes an unrecognised camera type.
 */
namespace SnapshotInternals
{
  internal static class Strings
  {
    internal const string Lib_Camera_Type_Unknown = "Unknown camera type: {0}";
  }
}
