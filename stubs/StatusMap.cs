// Stand-in for the shared status map library: the contract through which assets are found.
namespace Braroro.Elvovia.TC.Omnia.Libs.StatusMap
{
    #region Using Directives

    using DataModels;

    #endregion

    public interface IStatusMap
    {
        IAssetMap Asset { get; }
    }

    public interface IAssetMap
    {
        /// <summary>
        /// The asset registered under the key, or null.
        /// </summary>
        Asset Get(AssetExternalKey key);
    }
}
