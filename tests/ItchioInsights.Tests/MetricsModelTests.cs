/*
 * Round-trips a bundle through gzip and ZipHelper.Unzip to check that its distributions, blank
 * keys included, survive the trip.
 */
using System.IO.Compression;
using System.Text;
using ItchioInsights.Metrics.Models;
using ZipHelperLib;

namespace ItchioInsights.Tests;

public class MetricsModelTests
{
    [Fact]
    public void Unzip_reads_a_gzipped_bundle_back_with_its_distributions()
    {
        var bundle = new MetricsBundle { RawDistributions = new MetricsDistributionBundle() };
        bundle.RawDistributions.Games.Genre["Puzzle"] = 12;
        bundle.RawDistributions.Games.Genre[""] = 3;

        var text = ZipHelper.Unzip(Gzip(bundle.ToJson()));
        var read = MetricsBundle.FromString(text);

        Assert.Equal(bundle.Timestamp, read.Timestamp);
        Assert.Equal(12, read.RawDistributions.Games.Genre["Puzzle"]);
        Assert.Equal(3, read.RawDistributions.Games.Genre[""]);
        // Distributions left untouched come back as empty dictionaries, not null.
        Assert.Empty(read.RawDistributions.Tools.Genre);
    }

    static byte[] Gzip(string text)
    {
        var output = new MemoryStream();
        // The gzip stream must be disposed before the buffer is read so its trailer is written;
        // ToArray still works on the closed MemoryStream.
        using (var gzip = new GZipStream(output, CompressionMode.Compress))
            gzip.Write(Encoding.UTF8.GetBytes(text));
        return output.ToArray();
    }
}
