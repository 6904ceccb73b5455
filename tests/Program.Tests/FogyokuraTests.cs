/*
 * Tests the Fogyokura weight-diary class in two ways: by running the built program and parsing its
 * printed report, and by setting its private fields through reflection and then calling feldolgoz
 * or generalas directly. The Field helper reads results back the same way.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace lannovio
{
    public class FogyokuraTests
    {
        /// <summary>
        /// Binding flags used to look up the private instance fields of Fogyokura.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// A Random whose two-argument Next always returns either its lowest or its highest value,
        /// so the tests can push generalas to both ends of each draw.
        /// </summary>
        class FixedRandom : Random
        {
            public bool max;
            public override int Next(int minValue, int maxValue) => max ? maxValue - 1 : minValue;
        }

        static object Field(Fogyokura fogy, string name) => typeof(Fogyokura).GetField(name, Private).GetValue(fogy);

        [Fact]
        public void WholeRunListsTheYearAndItsLongestDiet()
        {
            // Runs the program under the script command so that it has a pseudo-terminal, with
            // piped input and UTF-8 output.
            var start = new ProcessStartInfo("script", "-qec \"dotnet Program.dll\" /dev/null")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using var process = Process.Start(start);
            process.StandardInput.Write("aaaaaa");
            // Closing input means no more keys can arrive, so ReadToEnd can return once the
            // program exits.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));

            // Collects every printed day weight in order. The checks below need exactly 365 of
            // them.
            int[] S = Regex.Matches(output, @"\d+\. nap: +(\d+) kg").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(365, S.Length);
            Assert.InRange(S[0], 100, 130);
            for (int i = 1; i < 365; i++)
                Assert.InRange(S[i] - S[i - 1], -3, 3);
            // The comma is turned into a dot so the average parses with either decimal separator.
            // It then has to match the real mean to 9 places.
            string atlag = Regex.Match(output, @"Átlag testsúly: ([\d.,]+)").Groups[1].Value.Replace(',', '.');
            Assert.Equal(S.Average(), double.Parse(atlag, System.Globalization.CultureInfo.InvariantCulture), 9);
            // The printed day number is 1-based, so 1 is subtracted to get an index into S.
            int kezd = int.Parse(Regex.Match(output, @"kezdete: (\d+)\. nap").Groups[1].Value) - 1;
            int num = int.Parse(Regex.Match(output, @"hossza: (\d+) nap").Groups[1].Value);
            for (int i = kezd; i < kezd + num; i++)
                Assert.True(S[i] <= S[i - 1], $"day {i + 1} gains");
        }

        [Fact]
        public void FeldolgozFindsTheFirstLongestRunOfNonGainDays()
        {
            // The weights rise by 1 each day, from 1000 to 1364, apart from the two planted runs.
            // Each run lowers the sum by 9, giving 431412 / 365 ≈ 1181.95.
            int[] S = Enumerable.Range(1000, 365).ToArray();
            // A gain on index 4, an equal day on 5, then lower days to 7.
            S[5] = S[4]; S[6] = S[4] - 1; S[7] = S[4] - 2;
            // As long a run later on does not replace it.
            S[100] = S[99]; S[101] = S[99] - 1; S[102] = S[99] - 2;
            var fogy = new Fogyokura();
            typeof(Fogyokura).GetField("S", Private).SetValue(fogy, S);

            fogy.feldolgoz();

            Assert.Equal(5, Field(fogy, "fogy_m_kezd_i"));
            Assert.Equal(3, Field(fogy, "fogy_m_num"));
            Assert.Equal(S.Average(), (double)Field(fogy, "atlag"), 9);
            // Checks that the expected mean has a fraction, so an average that was truncated would
            // fail the test.
            Assert.NotEqual(Math.Floor(S.Average()), S.Average());
        }

        [Fact]
        public void GeneralasKeepsWeightsWithinTheBounds()
        {
            foreach (bool max in new[] { true, false })
            {
                var fogy = new Fogyokura();
                typeof(Fogyokura).GetField("randgen", Private).SetValue(fogy, new FixedRandom { max = max });

                fogy.generalas();

                int[] S = (int[])Field(fogy, "S");
                // Both extremes must keep every weight within 58 to 142.
                Assert.All(S, w => Assert.InRange(w, 58, 142));
            }
        }
    }
}
