/*
 * Queues a disk-cached GET for the levels endpoint on the game's server, passing the cache search
 * criteria and the error, success and cache callbacks through unchanged.
 */
using System;
using System.Collections;
using Kanga;
using KangaRequests;

namespace SpillzDropRequests
{
    public static class SpillzDropLevelsRequest
    {
        public static void GetLevels(BaseOptions options, CacheSearchCriteria cacheSearch, CacheSearchCriteria[] helperSearch, Action<Hashtable> errorCallback, Action<ResponseObjectHandler> successCallback, Action<ResponseObjectHandler> cacheCallback)
        {
            Request levelsRequest = new Request
            {
                method = "GET",
                endpoint = "/spillzdrop/levels",
                cacheToDisk = true,
                hitCacheSearch = cacheSearch,
                helperCacheSearch = helperSearch
            };
            // The options write their arguments into the request before it is queued, and also
            // supply the request group and the cache timeout.
            options.UpdateArgs(levelsRequest.requestData.args);
            SpillzDropServer.Instance.QueueRequest(levelsRequest, options.requestGroupId, errorCallback, successCallback, cacheCallback, options.cacheTimeOut);
        }
    }

}
