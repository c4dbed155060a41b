/*
 * One downloadable livery file: its remote address, local target folder and name, and whether it
 * is a zip.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    public class LiveryFile
    {
        [JsonProperty("remoteFileUrl")]
        public string RemoteFileUrl { get; set; }

        [JsonProperty("localDirectoryPath")]
        public string LocalDirectoryPath { get; set; }

        [JsonProperty("localFilename")]
        public string LocalFilename { get; set; }

        [JsonProperty("is_zip")]
        public bool IsZipFile { get; set; }

        /// <summary>
        /// Unnamed, so it maps to the key ExtractedFilePaths; the constructor keeps the list
        /// non-null when that key is absent.
        /// </summary>
        [JsonProperty]
        public List<string> ExtractedFilePaths { get; set; }

        public LiveryFile()
        {
            ExtractedFilePaths = new List<string>();
        }
    }
}
