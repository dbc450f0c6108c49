/*
 * Builds one levels request that names SpillzDropLevel as the hit type and LevelOrder as the only
 * helper type, by bare class name. Failure and success go straight to the delegate given at
 * construction. Nothing is stored here, so each GetLevels call sends a new request.
 */
using System.Collections;
using Kanga;
using KangaObjects;
using KangaRequests;
using SpillzDropRequests;
using SpillzDropServerObject;

/// <summary>
/// Asks the server for the level documents and their LevelOrder helper, and hands the answer to
/// its delegate.
/// </summary>
public class SpillzDropLevelsServer
{
    public interface IDelegate
    {
        void GetLevelsSuccess(ResponseObjectHandler objHandler);
        void GetLevelsFail(Hashtable error);
    }

    #region Variables

    private readonly IDelegate m_delegate;

    #endregion Variables

    public SpillzDropLevelsServer(IDelegate levelsDelegate)
    {
        m_delegate = levelsDelegate;
    }

    #region Public API

    public void GetLevels()
    {
        CacheSearchCriteria levelSearch = new CacheSearchCriteria(typeof(SpillzDropLevel).Name);
        CacheSearchCriteria[] helperSearch = { new CacheSearchCriteria(typeof(LevelOrder).Name) };
        SpillzDropLevelsRequest.GetLevels(new BaseOptions(), levelSearch, helperSearch, m_delegate.GetLevelsFail, m_delegate.GetLevelsSuccess, null);
    }

    #endregion Public API
}
