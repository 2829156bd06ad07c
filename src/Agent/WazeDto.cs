/*
 * Plain property classes that mirror the JSON shape of a Waze traffic feed, so the serializer can
 * fill them. The shown code reads only WazeDto.Routes and, from each Route, its Type, Id, Time and
 * HistoricTime. The other types and members are filled but not read here.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Agent
{
    #region Using Directives

    using System.Collections.Generic;

    #endregion


    public class WazeDto
    {
        public List<UserOnJam> UsersOnJams { get; set; }
        public List<Route> Routes { get; set; }
        public List<Irregularity> Irregularities { get; set; }
        public string BroadcasterId { get; set; }
        public string AreaName { get; set; }
        public Bbox Bbox { get; set; }
        public string Name { get; set; }
        public bool IsMetric { get; set; }
        public List<LengthOfJams> LengthOfJams { get; set; }
        /// <summary>
        /// UpdateTime is kept as a raw long, and nothing here converts it to a date.
        /// </summary>
        public long UpdateTime { get; set; }
    }

    public class UserOnJam
    {
        public int WazersCount { get; set; }
        public int JamLevel { get; set; }
    }

    /// <summary>
    /// Type is compared case-insensitively against the configured PathType, and Id is the external
    /// key for the asset lookup. Time and HistoricTime become the values of the two samples sent
    /// for each route.
    /// </summary>
    public class Route
    {
        /// <summary>
        /// SubRoutes is typed as object, so its elements keep whatever form the serializer gives to
        /// untyped values.
        /// </summary>
        public List<object> SubRoutes { get; set; }
        public string ToName { get; set; }
        public int HistoricTime { get; set; }
        public List<Coordinate> Line { get; set; }
        public Bbox Bbox { get; set; }
        public string Name { get; set; }
        public string FromName { get; set; }
        public int Length { get; set; }
        public int JamLevel { get; set; }
        public string Id { get; set; }
        public int Time { get; set; }
        public string Type { get; set; }
    }

    public class Irregularity
    {
        public List<object> SubRoutes { get; set; }
        public int HistoricTime { get; set; }
        public List<Coordinate> Line { get; set; }
        public Bbox Bbox { get; set; }
        public int Length { get; set; }
        public string Type { get; set; }
        public string ToName { get; set; }
        public string Name { get; set; }
        public string FromName { get; set; }
        public int JamLevel { get; set; }
        public string Id { get; set; }
        public int Time { get; set; }
        public LeadAlert LeadAlert { get; set; }
    }

    /// <summary>
    /// X and Y are plain doubles, and this code gives them no unit or axis order.
    /// </summary>
    public class Coordinate
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class Bbox
    {
        public double MinY { get; set; }
        public double MinX { get; set; }
        public double MaxY { get; set; }
        public double MaxX { get; set; }
    }

    public class LengthOfJams
    {
        public int JamLevel { get; set; }
        public int JamLength { get; set; }
    }

    public class LeadAlert
    {
        public int NumComments { get; set; }
        public string City { get; set; }
        public string ExternalImageId { get; set; }
        public int NumThumbsUp { get; set; }
        public string Street { get; set; }
        public string SubType { get; set; }
        public string Id { get; set; }
        public string Position { get; set; }
        public string Type { get; set; }
        public int NumNotThereReports { get; set; }
    }
}
