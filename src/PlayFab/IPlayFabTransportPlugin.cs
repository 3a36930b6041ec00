namespace PlayFab
{
    /// <summary>
    /// Callback signature for passing a PlayFabError to the caller.
    /// </summary>
    public delegate void ErrorCallback(PlayFabError error);

    /// <summary>
    /// Adds a settable auth key and entity token to the base transport and plugin contracts.
    /// </summary>
    public interface IPlayFabTransportPlugin : ITransportPlugin, IPlayFabPlugin
    {
        // <summary>
        // Authentication key, in this case for https authentication.
        // </summary>
        string AuthKey { get; set; }

        // <summary>
        // Authentication token for an authenticated entity. Tokens can represent titles, players, clans, and other entity types.
        // </summary>
        string EntityToken { get; set; }
    }
}
