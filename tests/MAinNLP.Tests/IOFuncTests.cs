/*
 * Exercises IOFunc's file reading, file writing and embedded-resource reading. The file tests work
 * inside a fresh temporary directory that the constructor creates and Dispose removes with
 * everything in it. xUnit builds a new instance for each test, so the two file tests share no
 * files.
 */
using System;
using System.IO;
using System.Linq;
using GridTestWPF;
using Xunit;

namespace MAinNLP.Tests
{
    public class IOFuncTests : IDisposable
    {
        /// <summary>
        /// A hyphen-free GUID in the name keeps each directory distinct across tests and runs.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MAinNLP.Tests." + Guid.NewGuid().ToString("N"));

        public IOFuncTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReadFile_DropsBlankLines_WidensOnRequest_AndGivesNullForNothingToRead()
        {
            string file = Path.Combine(dir, "in.txt");
            File.WriteAllText(file, "abc\n\n5月3日\n");
            // The blank middle line is dropped, and passing true turns ASCII letters and digits
            // into their full-width forms.
            Assert.Equal(new[] { "abc", "5月3日" }, IOFunc.read_file(file, false));
            Assert.Equal(new[] { "ａｂｃ", "５月３日" }, IOFunc.read_file(file, true));

            File.WriteAllText(file, "\n\n");
            // A file holding only blank lines and a missing file both give null, not an empty
            // array.
            Assert.Null(IOFunc.read_file(file, false));
            Assert.Null(IOFunc.read_file(Path.Combine(dir, "missing.txt"), false));
        }

        [Fact]
        public void WriteFile_OverwritesOrAppends_AndWritesNothingWithoutAName()
        {
            string file = Path.Combine(dir, "systemlog.txt");
            IOFunc.write_file(file, "一", false);
            // The true call appends, so both lines are present; the false call after it replaces
            // the whole content.
            IOFunc.write_file(file, "二", true);
            Assert.Equal(new[] { "一", "二" }, File.ReadAllLines(file));
            IOFunc.write_file(file, "三", false);
            Assert.Equal(new[] { "三" }, File.ReadAllLines(file));

            // A snapshot of the working directory before and after shows that an empty name
            // creates no file there.
            string[] before = Directory.GetFiles(Environment.CurrentDirectory);
            IOFunc.write_file("", "四", false);
            Assert.Equal(before, Directory.GetFiles(Environment.CurrentDirectory));
        }

        [Fact]
        public void ReadResource_ReadsTheEmbeddedListsWidened_AndGivesNullForAnUnknownName()
        {
            Assert.NotNull(IOFunc.read_resource("SYN.txt", true));
            Assert.Contains("ムコダイン\tＬ－カルボシステイン", IOFunc.read_resource("MEDICINE.txt", true));
            Assert.Null(IOFunc.read_resource("NONE.txt", true));

            // Each DICT row must split into four tab-separated fields, and no two rows may share a
            // first field.
            string[][] rows = IOFunc.read_resource("DICT.txt", true).Select(row => row.Split('\t')).ToArray();
            Assert.All(rows, row => Assert.Equal(4, row.Length));
            Assert.Equal(rows.Length, rows.Select(row => row[0]).Distinct().Count());
        }
    }
}
