/*
 * Runs the Waze travel time adapter against a local FeedServer. One test starts the whole service
 * through ServiceProgram.Main and reads what it appended to the file queue. The other calls
 * WazeAgent.GetPaths directly with a real RestClient and serializer.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Tests
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Agent;
    using Config;
    using Libs.MicroserviceChassis;
    using Libs.Rest.Microsoft;
    using Elvovia.Libs.Serialization;
    using Newtonsoft.Json.Linq;
    using Xunit;

    #endregion

    public class AdapterTests
    {
        /// <summary>
        /// The path is relative to the working directory, so the feed fixture files must sit beside
        /// the test run.
        /// </summary>
        private static readonly string North = File.ReadAllText("feed/north.json");

        /// <summary>
        /// The service as Program starts it, with the shipped settings and the feed stand-in's files:
        /// one tick publishes the routes of PathType, case ignored, whose asset the status map knows.
        /// </summary>
        [Fact]
        public async Task Tick_PublishesTheKnownRoutesOfPathTypeFromEveryEndpoint()
        {
            using var feed = new FeedServer(new Dictionary<string, string>
            {
                ["north.json"] = North,
                ["south.json"] = File.ReadAllText("feed/south.json")
            });
            string queueFolder = Directory.CreateTempSubdirectory().FullName;
            string queueFile = Path.Combine(queueFolder, "WazeTravelTime.jsonl");
            // A double underscore in an environment variable name stands for the configuration
            // separator. So these override WazeAdapter:WazeRest:BaseAddress and PubSub:Folder, and
            // they must be set before Main builds the host.
            Environment.SetEnvironmentVariable("WazeAdapter__WazeRest__BaseAddress", feed.BaseAddress);
            Environment.SetEnvironmentVariable("PubSub__Folder", queueFolder);
            using var stop = new CancellationTokenSource();

            Task service = ServiceProgram.Main(DependencyFactory.Instance, stop.Token);
            // Polls until the queue file exists and is non-empty, for at most 300 × 100 ms = 30 s.
            for (int i = 0; i < 300 && !(File.Exists(queueFile) && new FileInfo(queueFile).Length > 0); i++)
            {
                await Task.Delay(100);
            }
            stop.Cancel();
            await service;

            // Single requires exactly one line, so exactly one published message. Each measurement
            // is flattened to "asset type=value/period …" so the whole message compares as
            // strings.
            var published = JObject.Parse(File.ReadAllLines(queueFile).Single())["Measurements"]
                .Select(m => $"{m["AssociatedAsset"]} " + string.Join(" ",
                    m["Samples"].Select(s => $"{s["Type"]["Type"]}={s["Value"]}/{s["Period"]}")));
            Assert.Equal(new[]
            {
                "8f1c2a10-0001-4c3e-9a51-000000001001 RemTTSecTravel=540/60 RemTTSecHistoricTravel=480/0",
                "8f1c2a10-0001-4c3e-9a51-000000001002 RemTTSecTravel=420/60 RemTTSecHistoricTravel=300/0",
                "8f1c2a10-0001-4c3e-9a51-000000002001 RemTTSecTravel=390/60 RemTTSecHistoricTravel=410/0"
            }, published);
        }

        [Fact]
        public void GetPaths_SkipsAFailingAndAMalformedEndpointAndKeepsTheOthers()
        {
            using var feed = new FeedServer(new Dictionary<string, string>
            {
                ["malformed.json"] = "{ \"routes\": [",
                ["north.json"] = North
            });
            // missing.json is not in the feed map, so FeedServer answers 404 and the read fails.
            // malformed.json breaks off mid-array, so deserialization fails. Only north.json's
            // three routes must come back, in order.
            var config = new AdapterConfig
            {
                WazeRest = new WazeRestConfig
                {
                    BaseAddress = feed.BaseAddress,
                    EndPoints = new[] { "missing.json", "malformed.json", "north.json" }
                }
            };
            var agent = new WazeAgent(new RestClient(), new NewtonsoftJsonSerializer(), config);

            Assert.Equal(new[] { "1001", "1002", "1003" }, agent.GetPaths().Select(route => route.Id));
        }
    }
}
