/*
 * Stand-in for the enterprise scan server. It analyses no code: it keeps projects, their settings,
 * policies and scan results in memory, moves a started scan through Queued, Scanning and Completed
 * over successive status calls, serves the report templates of its settings file and renders a
 * report from a stored scan result. Every request must carry "Authorization: Bearer <AccessToken>".
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace ScanServer
{
    public static class StandInServer
    {
        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var app = builder.Build();
            var token = app.Configuration["AccessToken"];
            var templates = app.Configuration.GetSection("ReportTemplates").Get<string[]>()
                .Select((name, i) => new ReportTemplate(Guid.NewGuid(), name, i == 0)).ToList();
            var projects = new List<Project>();

            app.Use(async (context, next) =>
            {
                if (context.Request.Headers.Authorization != "Bearer " + token)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                await next();
            });

            Project Find(string name) => projects.FirstOrDefault(p => p.Name == name);
            ScanResult FindScan(Guid projectId, Guid scanResultId) =>
                projects.FirstOrDefault(p => p.Id == projectId)?.Scans.FirstOrDefault(s => s.Id == scanResultId);
            Project Create(string name)
            {
                lock (projects)
                {
                    var project = Find(name) ?? new Project(Guid.NewGuid(), name);
                    projects.Remove(project);
                    projects.Add(project);
                    return project;
                }
            }

            IResult NotFound(string what) => Results.Text(what + " is not found", statusCode: StatusCodes.Status404NotFound);

            app.MapPost("/api/projects", (ProjectRequest request) => Results.Ok(Create(request.Name)));
            app.MapPut("/api/projects/{name}/settings", (string name, JsonObject settings) =>
            {
                var project = Create(name);
                project.Settings = settings;
                return Results.Ok(project);
            });
            app.MapGet("/api/projects/{name}/settings", (string name) =>
                Find(name) is { } project ? Results.Json(project.Settings) : NotFound("Project " + name));
            app.MapPut("/api/projects/{name}/policy", async (string name, HttpRequest request) =>
            {
                var policy = await new StreamReader(request.Body).ReadToEndAsync();
                if (Find(name) is not { } project)
                {
                    return NotFound("Project " + name);
                }

                try
                {
                    project.Policy = JsonNode.Parse(policy);
                    return Results.Ok();
                }
                catch (JsonException e)
                {
                    return Results.Text("The policy is not valid JSON: " + e.Message, statusCode: StatusCodes.Status400BadRequest);
                }
            });
            app.MapPost("/api/projects/{name}/scans", (string name, ScanRequest request) =>
            {
                if (Find(name) is not { } project)
                {
                    return NotFound("Project " + name);
                }

                var scan = new ScanResult(Guid.NewGuid(), project.Id, project.Name, request.ScanTarget,
                    request.UseSettingsFile ? project.Settings : null);
                project.Scans.Add(scan);
                return Results.Ok(scan);
            });
            app.MapGet("/api/projects/{name}/scans", (string name) =>
                Find(name) is { } project ? Results.Ok(project.Scans) : NotFound("Project " + name));
            app.MapPost("/api/projects/{projectId:guid}/scans/{scanResultId:guid}", (Guid projectId, Guid scanResultId, ScanRequest request) =>
            {
                if (FindScan(projectId, scanResultId) is not { } previous)
                {
                    return NotFound("Scan result " + scanResultId);
                }

                var scan = new ScanResult(Guid.NewGuid(), projectId, previous.ProjectName, request.ScanTarget ?? previous.ScanTarget, previous.Settings);
                projects.First(p => p.Id == projectId).Scans.Add(scan);
                return Results.Ok(scan);
            });
            app.MapGet("/api/projects/{projectId:guid}/scans/{scanResultId:guid}", (Guid projectId, Guid scanResultId) =>
            {
                if (FindScan(projectId, scanResultId) is not { } scan)
                {
                    return NotFound("Scan result " + scanResultId);
                }

                var answer = Results.Ok(scan with { });
                scan.Advance();
                return answer;
            });
            app.MapGet("/api/reports/templates", () => templates);
            app.MapPost("/api/projects/{projectId:guid}/scans/{scanResultId:guid}/reports", (Guid projectId, Guid scanResultId, ReportRequest request) =>
            {
                var scan = FindScan(projectId, scanResultId);
                var template = templates.FirstOrDefault(t => t.Id == request.TemplateId);
                if (scan == null || template == null)
                {
                    return NotFound(scan == null ? "Scan result " + scanResultId : "Report template " + request.TemplateId);
                }

                var report = Render(scan, template.Name, request.Format);
                if (request.SaveOnServer)
                {
                    scan.Reports.Add(report);
                }

                return Results.Text(report);
            });
            return app;
        }

        private static string Render(ScanResult scan, string template, string format)
        {
            var issues = scan.Issues.Select(i => (i.Key, i.Value)).ToList();
            return format.ToUpperInvariant() switch
            {
                "HTML" => $"<html><head><title>{template}</title></head><body><h1>{template}: {scan.ProjectName}</h1>" +
                          $"<p>Scan result {scan.Id}, stage {scan.Stage}, target {scan.ScanTarget}</p><table>" +
                          string.Concat(issues.Select(i => $"<tr><td>{i.Key}</td><td>{i.Value}</td></tr>")) + "</table></body></html>",
                "XML" => new XElement("Report", new XAttribute("Template", template), new XAttribute("Project", scan.ProjectName),
                    new XAttribute("ScanResultId", scan.Id), new XAttribute("Stage", scan.Stage),
                    issues.Select(i => new XElement("Issues", new XAttribute("Level", i.Key), i.Value))).ToString(),
                _ => JsonSerializer.Serialize(new { Template = template, scan.ProjectName, ScanResultId = scan.Id, Rules = Array.Empty<string>() }),
            };
        }
    }

    public record ProjectRequest(string Name);

    public record ScanRequest(string ScanTarget, bool UseSettingsFile);

    public record ReportRequest(Guid TemplateId, string Format, bool SaveOnServer);

    public record ReportTemplate(Guid Id, string Name, bool IsDefault);

    public record Project(Guid Id, string Name)
    {
        public JsonNode Settings { get; set; }

        public JsonNode Policy { get; set; }

        public List<ScanResult> Scans { get; } = new();
    }

    public record ScanResult(Guid Id, Guid ProjectId, string ProjectName, string ScanTarget, JsonNode Settings)
    {
        public string Stage { get; private set; } = "Queued";

        public int Value { get; private set; }

        public Dictionary<string, int> Issues { get; } = new() { ["High"] = 0, ["Medium"] = 0, ["Low"] = 0, ["Potential"] = 0 };

        [System.Text.Json.Serialization.JsonIgnore]
        public List<string> Reports { get; } = new();

        public void Advance() => (Stage, Value) = Stage == "Queued" ? ("Scanning", 50) : ("Completed", 100);
    }
}
