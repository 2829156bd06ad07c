// Stand-in for the shared status map storage: the assets held in memory, read from the settings
// section StatusMap.
namespace Braroro.Elvovia.TC.Omnia.Libs.MemoryStorage
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Extensions.Configuration;
    using DataModels;
    using StatusMap;

    #endregion

    public class MemoryStatusMap : IStatusMap, IAssetMap
    {
        private readonly Dictionary<AssetExternalKey, Asset> assets;

        public MemoryStatusMap(IConfiguration configuration)
        {
            assets = (configuration.GetSection("StatusMap").Get<List<Asset>>() ?? new List<Asset>())
                .ToDictionary(asset => asset.ExternalKey);
        }

        public IAssetMap Asset => this;

        public Asset Get(AssetExternalKey key)
        {
            return assets.GetValueOrDefault(key);
        }
    }
}
