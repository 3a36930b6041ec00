/*
 * Internal status values for a compression block: needs more input, block done, or finish started
 * or done.
 */
namespace Ionic.Zlib
{
  internal enum BlockState
  {
    NeedMore,
    BlockDone,
    FinishStarted,
    FinishDone,
  }
}
