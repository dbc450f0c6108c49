using Core.Utils;
using Kanga;

/// <summary>
/// The game's client for the game server. Instance returns the shared server singleton as this
/// type, creating it as this type when none exists.
/// </summary>
public class SpillzDropServer : KangaServer
{
    public new static SpillzDropServer Instance { get { return MonoSingleton<KangaServer>.GetTypedInstance<SpillzDropServer>(); } }
}
