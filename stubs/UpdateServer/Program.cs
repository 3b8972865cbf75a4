// Stand-in for the servers that the updater calls: the update feed https://updates.example/ (and
// https://updates-dev.example/ in dev mode), the canary endpoint POST channel-suffix-query on the
// same base, and the APM collector https://apm.collector.example/ (OTLP over gRPC). It listens with
// HTTPS on 127.0.0.1:443, with a certificate for those host names that it makes at start and writes
// out as PEM for SSL_CERT_FILE.
//
//   dotnet run --project stubs/UpdateServer -- <feed root> [<certificate PEM path>]
//
// <feed root>/<host name>/channels/* and packages/* are served for the host that was asked;
// <feed root>/<host name>/canary.json maps suffixes to hosts: {"beta": ["host-a.example"]}.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using Grpc.Core;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using UpdateServer.Otlp;

string[] hostNames = ["updates.example", "updates-dev.example", "apm.collector.example"];
var feedRoot = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
var certificatePath = Path.GetFullPath(args.Length > 1 ? args[1] : "update-server.pem");

var certificate = CreateCertificate(hostNames);
File.WriteAllText(certificatePath, certificate.ExportCertificatePem());
Console.WriteLine($"Serving feeds from {feedRoot}; certificate written to {certificatePath}.");

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 443, listen =>
{
    listen.Protocols = HttpProtocols.Http1AndHttp2;
    listen.UseHttps(certificate);
}));
builder.Services.AddGrpc();

var app = builder.Build();
app.MapGrpcService<TraceCollector>();
app.MapGrpcService<MetricsCollector>();

app.MapGet("/{folder:regex(^(channels|packages)$)}/{fileName}", (HttpContext context, string folder, string fileName) =>
{
    var path = Path.Combine(feedRoot, context.Request.Host.Host, folder, Path.GetFileName(fileName));
    Console.WriteLine($"GET {context.Request.Host.Host}/{folder}/{fileName}: {(File.Exists(path) ? 200 : 404)}");
    return File.Exists(path) ? Results.File(path) : Results.NotFound();
});

app.MapPost("/channel-suffix-query", async (HttpContext context) =>
{
    using var body = new MemoryStream();
    await context.Request.Body.CopyToAsync(body);
    var checksum = Convert.ToHexString(SHA256.HashData(body.ToArray()));
    if (!checksum.Equals(context.Request.Headers["x-amz-content-sha256"], StringComparison.OrdinalIgnoreCase))
    {
        Console.WriteLine("POST channel-suffix-query: 400, x-amz-content-sha256 does not match the body");
        return Results.BadRequest();
    }

    var hosts = JsonSerializer.Deserialize<string[]>(body.ToArray()) ?? [];
    var canaryPath = Path.Combine(feedRoot, context.Request.Host.Host, "canary.json");
    var hostsBySuffix = File.Exists(canaryPath)
        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(canaryPath))!
        : [];
    var suffix = hostsBySuffix.FirstOrDefault(entry => entry.Value.Intersect(hosts, StringComparer.OrdinalIgnoreCase).Any()).Key ?? "";
    Console.WriteLine($"POST channel-suffix-query for {string.Join(", ", hosts)}: suffix '{suffix}'");
    return Results.Json(new { suffix });
});

app.Run();

static X509Certificate2 CreateCertificate(string[] hostNames)
{
    using var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=Update server stand-in", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    foreach (var hostName in hostNames)
        names.AddDnsName(hostName);
    request.CertificateExtensions.Add(names.Build());
    request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
    request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
    using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
    return X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pkcs12), null);
}

/// <summary>
/// Prints the names of the spans in each OTLP trace export.
/// </summary>
internal class TraceCollector : TraceService.TraceServiceBase
{
    public override Task<ExportTraceServiceResponse> Export(ExportTraceServiceRequest request, ServerCallContext context)
    {
        var names = request.ResourceSpans.SelectMany(resource => resource.ScopeSpans).SelectMany(scope => scope.Spans).Select(span => span.Name);
        Console.WriteLine($"APM traces: {string.Join(", ", names)}");
        return Task.FromResult(new ExportTraceServiceResponse());
    }
}

/// <summary>
/// Prints the names of the metrics in each OTLP metrics export.
/// </summary>
internal class MetricsCollector : MetricsService.MetricsServiceBase
{
    public override Task<ExportMetricsServiceResponse> Export(ExportMetricsServiceRequest request, ServerCallContext context)
    {
        var names = request.ResourceMetrics.SelectMany(resource => resource.ScopeMetrics).SelectMany(scope => scope.Metrics).Select(metric => metric.Name);
        Console.WriteLine($"APM metrics: {string.Join(", ", names)}");
        return Task.FromResult(new ExportMetricsServiceResponse());
    }
}
