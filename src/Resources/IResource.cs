/*
 * Anything bound to an API connection that supplies its settings and transport.
 */
using QUABEMEX.LiveryTool.ApiClient.Connection;

namespace QUABEMEX.LiveryTool.ApiClient.Resources
{
    public interface IResource
    {
        IApiConnection Connection { get; }
    }
}
