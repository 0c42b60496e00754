/*
 * The scan agent's entry point: parses the command line, prints help or the component versions,
 * or runs the chosen action against the enterprise scan server and returns its exit code.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using AI.ScanAgent.Common.Services;
using Microsoft.Extensions.Logging;

namespace AI.ScanAgent
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var parserResult = ScanConsoleRunner.PrepareAgent(args);
            if (parserResult == ParserExitCodes.HelpRequested)
            {
                Console.WriteLine("Options:");
                foreach (var field in typeof(CommandParametersConstants).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    Console.WriteLine("  " + field.GetValue(null));
                }

                return parserResult;
            }

            if (parserResult != ParserExitCodes.Ok)
            {
                Console.WriteLine($"Invalid command line (parser code {parserResult}). Use --help to list the options.");
                return parserResult;
            }

            if (CommandParameters.Version)
            {
                foreach (var componentVersion in new VersionProvider().GetComponentVersions().Values)
                {
                    Console.WriteLine(componentVersion);
                }

                return (int)ExitCode.Success;
            }

            using var loggerFactory = LoggerFactory.Create(builder => builder
                .AddSimpleConsole(options => options.SingleLine = true)
                .SetMinimumLevel(CommandParameters.LogLevel));
            var processor = new ScanProcessor(new TextFileLocalization(), loggerFactory);
            return await ScanConsoleRunner.RunAsync(processor, CommandParameters.RestoreSources, loggerFactory.CreateLogger("Agent"));
        }
    }
}
