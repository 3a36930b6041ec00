/// <summary>
/// Named only by "using static" in the event and parts files; it holds nothing.
/// </summary>
public static class CGloablDelegate
{
}
