// Stand-in for the shared message broker: each queue is a file of JSON lines, <queue>.jsonl, in the
// folder named by the setting PubSub:Folder (default "queue", beside where the service runs).
namespace Braroro.Elvovia.TC.Omnia.Libs.PubSub
{
    #region Using Directives

    using System;
    using System.IO;
    using Microsoft.Extensions.Configuration;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Messaging;

    #endregion

    public class FileMessageBroker : IMessageBroker
    {
        private readonly string folder;
        private readonly object writing = new object();

        public FileMessageBroker(IConfiguration configuration)
        {
            folder = configuration["PubSub:Folder"] ?? "queue";
        }

        /// <summary>
        /// Appends the message as one JSON line, enums by name; false when the file can't be written.
        /// </summary>
        public bool Send(string queue, object message)
        {
            try
            {
                string line = JsonConvert.SerializeObject(message, new StringEnumConverter()) + Environment.NewLine;
                lock (writing)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, queue + ".jsonl"), line);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
