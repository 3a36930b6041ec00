/*
 * Internal choice of deflate mode: store, fast or slow.
 */
namespace Ionic.Zlib
{
  internal enum DeflateFlavor
  {
    Store,
    Fast,
    Slow
  }
}
