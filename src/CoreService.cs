/*
 * Periodically polls Waze routes and forwards their travel times as measurements to a message
 * queue. Starting the service only starts a timer. Each tick fetches all routes through the agent,
 * turns each accepted route into a measurement, and sends the whole batch in one message. A route
 * is accepted when its type matches the configured path type and its Id resolves to an asset in
 * the status map. Errors are caught and logged separately per route, per send and per tick.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Agent;
    using Config;
    using Libs.Abstractions;
    using Libs.Abstractions.Logging;
    using Libs.Abstractions.Rest;
    using Libs.Abstractions.ServiceHosting;
    using Libs.Abstractions.Util;
    using Libs.DataModels;
    using Libs.Messaging;
    using Libs.Rest.Microsoft.Config;
    using Libs.StatusMap;
    using Elvovia.Libs.Serialization;

    #endregion

    internal class CoreService : HostedServiceBase
    {
        private readonly IWazeAgent client;
        private readonly IAdapterConfig config;
        private readonly IMessageBroker messageBroker;
        private readonly IStatusMap statusMap;

        /// <summary>
        /// Source system identifier, combined with each route Id to build the asset's external key.
        /// </summary>
        private readonly string systemUid = "MISTIC-PATH";

        public CoreService(
            IWazeAgent client,
            IAdapterConfig config,
            IStatusMap statusMap,
            IMessageBroker messageBroker)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
            this.config = config ?? throw new ArgumentNullException(nameof(config));
            this.statusMap = statusMap ?? throw new ArgumentNullException(nameof(statusMap));
            this.messageBroker = messageBroker ?? throw new ArgumentNullException(nameof(messageBroker));
        }

        /// <summary>
        /// Returns at once, and all the work runs in OnTimerElapsed on the configured timer.
        /// </summary>
        protected override Task ExecuteAsync(CancellationToken cancellationToken)
        {
            StartTimer(config.Timer);
            return Task.CompletedTask;
        }

        protected override void OnTimerElapsed(object state)
        {
            try
            {
                var wazePaths = client.GetPaths();

                // An empty result is logged and nothing is sent, which also covers the case where
                // every endpoint failed.
                if (wazePaths == null || wazePaths.Count == 0)
                {
                    Logger.Warn($"path not found");
                    return;
                }

                Logger.Info($"count path retrived from rest {wazePaths.Count}");

                List<Measurement> measurementToBeSends = new List<Measurement>();
                foreach (var wazePath in wazePaths)
                {
                    var measurement = GetMeasurement(wazePath);
                    if (measurement != null)
                    {
                        measurementToBeSends.Add(measurement);
                    }

                }

                // No message is sent when every route was rejected.
                if (measurementToBeSends.Count > 0)
                    SendMessage(measurementToBeSends);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Returns null for a rejected or failing route, and the caller skips it.
        /// </summary>
        private Measurement GetMeasurement(Route wazePath)
        {
            try
            {

                // The comparison ignores case, so with the default STATIC a route typed static
                // passes and any other type is dropped. A null Type or PathType throws here and
                // ends in the catch below, which returns null.
                if (wazePath.Type.ToUpper() != config.PathType.ToUpper())
                {
                    Logger.Warn($"id={wazePath.Id} is type ={wazePath.Type} accept only path={config.PathType}");
                    return null;
                }

                var asset = statusMap.Asset.Get(new AssetExternalKey(wazePath.Id, systemUid, AssetType.PublicTransportStop));

                if (asset == null)
                {
                    Logger.Warn($"id={wazePath.Id} not found in statusMap");
                    return null;
                }

                // Integer division truncates, so a GetInterval value of 60000 gives a period of 60
                // and 999 gives 0.
                int measurementPeriod = config.Timer.GetInterval() / 1000;

                // Each measurement carries two samples: the current travel time with the computed
                // period, and the historic travel time with period 0.
                return new Measurement()
                {
                    AssociatedAsset = asset.Uid,
                    MeasurementTime = Clock.Now,
                    Type = MeasurementType.Sample,
                    DataType = MeasurementDataType.Raw,
                    Samples = new List<Sample>()
                    {
                        new Sample {
                            // Sample times come from DateTime.Now while MeasurementTime comes from
                            // Clock.Now, so the two values can differ.
                            SampleTime = DateTime.Now,
                            Accuracy = 100,
                            Type = new SampleTypeInfo(SampleType.RemTTSecTravel),
                            Period = measurementPeriod,
                            Value = wazePath.Time,
                            Origin = new DataSource(DataSourceType.RemoteAgent,"Waze")
                        },
                        new Sample {
                            SampleTime = DateTime.Now,
                            Accuracy = 100,
                            Type = new SampleTypeInfo(SampleType.RemTTSecHistoricTravel),
                            Period = 0,
                            Value = wazePath.HistoricTime,
                            Origin = new DataSource(DataSourceType.RemoteAgent,"Waze")
                        }
                    }
                };
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }


        }

        /// <summary>
        /// All measurements go out in one collection. A false result from Send or an exception is
        /// logged as a warning, and the batch is not retried.
        /// </summary>
        private void SendMessage(List<Measurement> measurements)
        {
            try
            {
                var measurementCollection = new MeasurementCollection(measurements);

                if (messageBroker.Send(config.OutcomingQueue, measurementCollection))
                {
                    Logger.Info($"Sent measurements status. {measurementCollection.ToStringLog()}");
                }
                else
                {
                    Logger.Warn($"measurement has not been sent. {measurementCollection.ToStringLog()}");
                }

            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }

        }





    }
}
