/*
 * Declares asynchronous scan-flow operations keyed by project name or by project and scan result
 * ids, each returning an integer exit code. The exception is UpdateProjectSettingsAsync, which
 * applies an AiprojSettingsFile and returns no value.
 */
using System;
using System.Threading.Tasks;
using AI.Domain.SettingsFile;
using AI.Common.PathUtils;

namespace AI.ScanAgent.Common.Interfaces
{
    public interface IFlowProcessor
    {
        Task<int> RunByProjectNameAsync(string projectName,
            bool createProjectIfNotExist,
            bool usedAiprojSettingsFile = false);
        Task<int> RunByScanResultAsync(Guid projectId, Guid scanResultId);
        Task<int> UpdatePolicyAsync(string projectName, SystemPath policyFilePath);
        Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID);
        Task<int> RunListScansAsync(string projectName);
        Task<int> RunExportProjectSettingsAsync(string projectName, SystemPath fileName);
        Task UpdateProjectSettingsAsync(AiprojSettingsFile settings);
    }
}
