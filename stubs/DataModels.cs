// Stand-in for the shared data models library: plain data, with the members that the adapter uses.
namespace Braroro.Elvovia.TC.Omnia.Libs.DataModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public enum AssetType
    {
        PublicTransportStop
    }

    public enum MeasurementType
    {
        Sample
    }

    public enum MeasurementDataType
    {
        Raw
    }

    public enum SampleType
    {
        RemTTSecTravel,
        RemTTSecHistoricTravel
    }

    public enum DataSourceType
    {
        RemoteAgent
    }

    /// <summary>
    /// Identifies an asset by its id in an external system; equal when all three parts are equal.
    /// </summary>
    public record AssetExternalKey(string Id, string System, AssetType Type);

    public class Asset
    {
        public Guid Uid { get; set; }
        public AssetExternalKey ExternalKey { get; set; }
    }

    public class SampleTypeInfo
    {
        public SampleTypeInfo(SampleType type)
        {
            Type = type;
        }

        public SampleType Type { get; }
    }

    public class DataSource
    {
        public DataSource(DataSourceType type, string name)
        {
            Type = type;
            Name = name;
        }

        public DataSourceType Type { get; }
        public string Name { get; }
    }

    public class Sample
    {
        public DateTime SampleTime { get; set; }
        public int Accuracy { get; set; }
        public SampleTypeInfo Type { get; set; }
        /// <summary>
        /// Seconds that the value covers.
        /// </summary>
        public int Period { get; set; }
        public double Value { get; set; }
        public DataSource Origin { get; set; }
    }

    public class Measurement
    {
        public Guid AssociatedAsset { get; set; }
        public DateTime MeasurementTime { get; set; }
        public MeasurementType Type { get; set; }
        public MeasurementDataType DataType { get; set; }
        public List<Sample> Samples { get; set; }
    }

    /// <summary>
    /// The measurements published together as one message.
    /// </summary>
    public class MeasurementCollection
    {
        public MeasurementCollection(List<Measurement> measurements)
        {
            Measurements = measurements;
        }

        public List<Measurement> Measurements { get; }

        /// <summary>
        /// Each measurement as its asset followed by its samples' types and values.
        /// </summary>
        public string ToStringLog()
        {
            return string.Join("; ", Measurements.Select(m =>
                $"{m.AssociatedAsset}: " + string.Join(", ", m.Samples.Select(s => $"{s.Type.Type}={s.Value}"))));
        }
    }
}
