/*
 * Entry point exposing the shared connection and the liveries resource that uses it.
 */
using QUABEMEX.LiveryTool.ApiClient.Connection;
using QUABEMEX.LiveryTool.ApiClient.Resources;

namespace QUABEMEX.LiveryTool.ApiClient
{
    public interface IApiClient
    {
        IApiConnection Connection { get; }

        ILiveriesResource Liveries { get; }
    }
}
