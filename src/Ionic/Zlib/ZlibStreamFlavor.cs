/*
 * Internal stream format selector for zlib, raw deflate or gzip, each given an explicit numeric
 * value.
 */
namespace Ionic.Zlib
{
  internal enum ZlibStreamFlavor
  {
    ZLIB = 1950,
    DEFLATE = 1951,
    GZIP = 1952,
  }
}
