/*
 * Operations on the liveries endpoints: checking the client version, listing races with their
 * liveries for a steamId, and downloading a livery file's bytes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Models;

namespace QUABEMEX.LiveryTool.ApiClient.Resources
{
    public interface ILiveriesResource : IResource
    {
        Task<VersionCheckResponse> CheckVersionAsync(string clientVersion);

        Task<List<RaceInfo>> GetRaceInfoListAsync(string steamId);

        Task<byte[]> DownloadLiveryFileAsync(LiveryFile liveryFile);
    }
}
