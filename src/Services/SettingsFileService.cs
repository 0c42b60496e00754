/*
 * Parses, version-checks, migrates and schema-validates .aiproj settings JSON, keeping no state
 * besides its logger and mapper. IsCurrentVersion accepts versions from 1.0 to 1.1 and is true
 * only for 1.1. ConvertToCurrentVersion binds an older file to the previous-format model and maps
 * it with AutoMapper to the current model. ValidateSettingsFileAsync checks raw text against a
 * schema embedded in the domain assembly. Failures surface as InvalidSettingsException or
 * InvalidProjectSettingsVersionException, which GetErrorExitCode turns into exit codes 5 and 36.
 */
using AI.Domain.SettingsFile;
using AI.ScanAgent.Common.Exceptions;
using AI.ScanAgent.Common.Interfaces;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NJsonSchema.Validation;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.Services
{
    public class SettingsFileService : ISettingsFileService
    {
        public SettingsFileService(
            ILogger<SettingsFileService> logger,
            IMapper mapper)
        {
            _logger = logger;
            _mapper = mapper;
        }

        public JObject ParseJson(string json)
        {
            try
            {
                return JObject.Parse(json);
            }
            catch (JsonReaderException readerException)
            {
                throw new InvalidSettingsException("Invalid .aiproj setting file", readerException);
            }
        }

        public bool IsCurrentVersion(JObject jSettings)
        {
            // A file without a Version property counts as current; a value that Version cannot
            // parse, such as "1" or "abc", makes the constructor throw instead.
            var version = new Version(jSettings.TryGetValue("Version", out var token) ? token.ToObject<string>() : CurrentRelease);
            ValidateVersion(version);

            var currentVersion = new Version(CurrentRelease);

            return version.CompareTo(currentVersion) == 0;
        }

        public JObject ConvertToCurrentVersion(JObject jSettings)
        {
            _logger.LogWarning("The configuration file is out of date. Starting the file migration and attempting to convert the outdated parameters according to the new format.");

            PreviousSettingFile previousSettingFile;
            try
            {
                // Type mismatches raise JsonSerializationException, whose Path names the offending
                // property; that path is logged before the error is wrapped.
                previousSettingFile = jSettings.ToObject<PreviousSettingFile>();
            }
            catch (JsonSerializationException serializationException)
            {
                if (!string.IsNullOrWhiteSpace(serializationException.Path))
                {
                    _logger.LogError("Invalid parameter: " + serializationException.Path);
                }

                throw new InvalidSettingsException("Invalid project settings", serializationException);
            }

            // Needs a PreviousSettingFile to AiprojSettingsFile map in the injected mapper's
            // configuration; AutoMapper throws when none exists.
            AiprojSettingsFile result = _mapper.Map<AiprojSettingsFile>(previousSettingFile);

            return JObject.FromObject(result);
        }

        public async Task ValidateSettingsFileAsync(string json)
        {
            var assembly = typeof(AiprojSettingsFile).Assembly;
            await using var schemaStream = assembly.GetManifestResourceStream(DataSchemasPath);
            using var reader = new StreamReader(schemaStream!);
            var jSchemaString = await reader.ReadToEndAsync();
            // The schema is read and parsed again on every call.
            var schema = await JsonSchema.FromJsonAsync(jSchemaString);
            ICollection<ValidationError> validationErrors = schema.Validate(json);
            if (validationErrors.IsEmpty() == false)
            {
                var errorMessages = GetErrorMessages(validationErrors);
                // Duplicates are dropped because different oneOf branches can yield the same path
                // and kind.
                foreach (string errorMessage in errorMessages.ToHashSet())
                {
                    _logger.LogError(errorMessage);
                }

                // The exception carries no details; they reach the user only through the log lines
                // above.
                throw new InvalidSettingsException("Invalid project settings");
            }
        }

        /// <summary>
        /// Flattens errors depth-first: a child-schema error is replaced by the messages of all its
        /// nested errors, and any other error becomes "Path: Kind".
        /// </summary>
        private IEnumerable<string> GetErrorMessages(IEnumerable<ValidationError> errors)
        {
            foreach (var error in errors)
            {
                // Dirty hack to show additional information for "OneOf" validation error scenario
                // https://github.com/RicoSuter/NJsonSchema/issues/1300
                if (error is ChildSchemaValidationError childSchemaValidationError)
                {
                    foreach (IEnumerable<ValidationError> validationErrors in childSchemaValidationError.Errors.Values)
                    {
                        foreach (string message in GetErrorMessages(validationErrors))
                        {
                            yield return message;
                        }
                    }
                }
                else
                {
                    yield return $"{error.Path}: {error.Kind}";
                }
            }
        }

        private void ValidateVersion(Version version)
        {
            var prevVersion = new Version(PreviousRelease);
            var currentVersion = new Version(CurrentRelease);
            // Bounds are inclusive, so 1.0 and 1.1 pass while 0.9 and 1.2 throw. 1.1.0 also
            // throws, because Version ranks a missing build part below 0.
            if (version.CompareTo(prevVersion) < 0 || version.CompareTo(currentVersion) > 0)
            {
                throw new InvalidProjectSettingsVersionException("Invalid .aiproj settings file version");
            }
        }

        private const string PreviousRelease = "1.0";
        private const string CurrentRelease = "1.1";
        private const string DataSchemasPath = "AI.Domain.SettingsFile.DataSchemas.aiproj-current.json";
        private ILogger<SettingsFileService> _logger;
        private IMapper _mapper;
    }
}
