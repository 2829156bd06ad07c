// Stand-in for the shared serialization library, over Newtonsoft.Json.
namespace Braroro.Elvovia.Libs.Serialization
{
    #region Using Directives

    using System;
    using Newtonsoft.Json;

    #endregion

    public interface IJsonSerializer
    {
        bool TryDeserialize<T>(string text, out T value, out Exception error);
    }

    /// <summary>
    /// Matches JSON names to properties ignoring case, and reads numbers into string properties.
    /// </summary>
    public class NewtonsoftJsonSerializer : IJsonSerializer
    {
        public bool TryDeserialize<T>(string text, out T value, out Exception error)
        {
            try
            {
                value = JsonConvert.DeserializeObject<T>(text);
                error = null;
                return true;
            }
            catch (Exception e)
            {
                value = default;
                error = e;
                return false;
            }
        }
    }
}
