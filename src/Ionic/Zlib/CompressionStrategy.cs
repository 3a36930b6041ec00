namespace Ionic.Zlib
{
  /// <summary>
  /// Describes the strategy used by the compressor.
  /// </summary>
  public enum CompressionStrategy
  {
    /// <summary>
    /// The default strategy for compression.
    /// </summary>
    Default = 0,

    /// <summary>
    /// A strategy that is used to filter input data. Used for PNG data, may have limited benefit for other types of data.
    /// </summary>
    /// <remarks>
    /// In <c>Filtered</c>, compression is smaller but slower than the <c>Default</c> strategy.
    /// </remarks>
    Filtered = 1,

    /// <summary>
    /// Using HuffmanOnly will force the compressor to do Huffman encoding only, with no string matching.
    /// </summary>
    /// <remarks>
    /// In <c>HuffmanOnly</c>, the compression is faster but much less effective than the <c>Default</c> strategy.
    /// </remarks>
    HuffmanOnly = 2,
  }
}
