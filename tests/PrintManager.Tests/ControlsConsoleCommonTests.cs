/*
 * Exercises the UI controls, the console prompt, registry key copying and the shared helper
 * extensions, each through what a caller can observe. The control tests create real forms and pump
 * messages with Application.DoEvents, so they need a display. The console test swaps Console.In
 * and Console.Out and restores them in finally. The registry test writes under a uniquely named
 * key in both hives and deletes it from both in finally. The helper tests take their cases from
 * InlineData or MemberData, so each case runs and fails on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PrintManager.Common;
using PrintManager.Controls;
using PrintManager.Printing;
using Xunit;

namespace PrintManager.Tests
{
    public class ControlsConsoleCommonTests
    {
        #region Controls (under xvfb-run)

        /// <summary>
        /// moves: N = Next, B = Back. steps: for each move, + when it moved and - when it did not,
        /// then the selected index.
        /// </summary>
        [Theory]
        [InlineData(3, "NNN", "+1 +2 -2")]
        [InlineData(3, "BNB", "-0 +1 +0")]
        [InlineData(3, "NNBB", "+1 +2 +1 +0")]
        [InlineData(1, "NB", "-0 -0")]
        [InlineData(0, "NB", "-- --")]
        public void TheWizardStepsOnePageAtATimeAndStopsAtBothEnds(int pages, string moves, string steps)
        {
            // The form is shown and messages are pumped before any move, so that layout has run
            // and the page bounds compared below are real.
            using (var form = new Form { ClientSize = new System.Drawing.Size(400, 300) })
            {
                var wizard = new WizardPages { Dock = DockStyle.Fill };
                for (var i = 0; i < pages; i++)
                    wizard.TabPages.Add(new TabPage("Page " + i));
                form.Controls.Add(wizard);
                form.Show();
                Application.DoEvents();

                // Select is lazy: the moves run only when string.Join enumerates done below, once
                // each and in order.
                var done = moves.Select(m =>
                {
                    // Next and Back return whether the selection changed. For 3 pages and "BNB":
                    // Back on page 0 fails ("-0"), Next moves to 1 ("+1"), and Back returns to 0
                    // ("+0").
                    var moved = m == 'N' ? wizard.Next() : wizard.Back();
                    Application.DoEvents();
                    // The tab strip is hidden: the selected page fills the whole control.
                    if (wizard.SelectedTab != null)
                        Assert.Equal(wizard.ClientRectangle, wizard.SelectedTab.Bounds);
                    // With no pages there is no selection, so SelectedIndex is negative and the
                    // step is written as "--".
                    return (moved ? "+" : "-") + (wizard.SelectedIndex < 0 ? "-" : wizard.SelectedIndex.ToString());
                });

                Assert.Equal(steps, string.Join(" ", done));
            }
        }

        [Fact]
        public void TheToggleButtonShowsTheImageOfItsState()
        {
            // A new toggle starts unchecked. Image must follow each change of Checked in both
            // directions, compared by reference with the two bitmap fields.
            using (var toggle = new ToggleButton())
            {
                Assert.Same(toggle.bmUnChecked, toggle.Image);
                toggle.Checked = true;
                Assert.Same(toggle.bmChecked, toggle.Image);
                toggle.Checked = false;
                Assert.Same(toggle.bmUnChecked, toggle.Image);
            }
        }

        [Fact]
        public void TheWatermarkLeavesTheTextAlone()
        {
            // Setting WatermarkText after Text must neither replace nor clear the text already
            // typed.
            using (var box = new WatermarkTextBox { Text = "typed" })
            {
                box.WatermarkText = "Search printers";
                Assert.Equal("typed", box.Text);
            }
        }

        #endregion

        #region Console

        [Theory]
        [InlineData("42", 0)]
        [InlineData("forty-two\n\n42", 2)]
        public void TheConsoleQuestionIsAskedUntilTheAnswerIsValid(string typed, int invalidAnswers)
        {
            // The real console streams are saved so that finally can restore them even when an
            // assertion fails. Otherwise later tests would read and write through these string
            // streams.
            var input = Console.In;
            var output = Console.Out;
            var written = new StringWriter();
            try
            {
                // The added newline ends the last answer. For "forty-two\n\n42" the validator sees
                // "forty-two", then an empty line, then "42": two invalid answers and three calls
                // in all.
                Console.SetIn(new StringReader(typed + "\n"));
                Console.SetOut(written);

                var answers = new List<string>();
                var result = PMConsole.WriteQuestion("Port", "Which port?", "Not a number.", a =>
                {
                    answers.Add(a);
                    return int.TryParse(a, out _);
                });

                Assert.Equal("42", result);
                Assert.Equal(invalidAnswers + 1, answers.Count);
                // The title is looked for in upper case, so WriteQuestion must print "Port" as
                // "PORT".
                Assert.Contains("PORT", written.ToString());
                Assert.Contains("Which port?", written.ToString());
                // Splitting on the error text gives one more piece than there are occurrences, so
                // Length - 1 counts how many times the error was printed.
                Assert.Equal(invalidAnswers, written.ToString().Split(new[] { "Not a number." }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
        }

        #endregion

        #region Registry (mono keeps it in files)

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ARegistryKeyIsCopiedWithItsValueKindsAndSubkeys(bool fromCurrentUser)
        {
            // The two cases copy in opposite directions between the hives, so CopyTo is checked
            // from each hive into the other.
            var from = fromCurrentUser ? Registry.CurrentUser : Registry.LocalMachine;
            var to = fromCurrentUser ? Registry.LocalMachine : Registry.CurrentUser;
            // A fresh GUID in the name keeps runs apart and lets finally remove exactly this tree
            // from both hives.
            var test = @"Software\PrintManagerTests-" + Guid.NewGuid().ToString("N");
            try
            {
                using (var src = from.CreateSubKey(test + @"\Source"))
                using (var srcSub = src.CreateSubKey(@"Printers\Office"))
                {
                    src.SetValue("Name", "Front desk", RegistryValueKind.String);
                    src.SetValue("Path", "%TEMP%\\spool", RegistryValueKind.ExpandString);
                    src.SetValue("Copies", 3, RegistryValueKind.DWord);
                    // 5000000000 does not fit in 32 bits, so this QWord checks that the copy keeps
                    // all 64 bits.
                    src.SetValue("Pages", 5000000000L, RegistryValueKind.QWord);
                    src.SetValue("Flag", new byte[] { 0, 1 }, RegistryValueKind.Binary);
                    src.SetValue("Trays", new[] { "Tray 1", "Tray 2" }, RegistryValueKind.MultiString);
                    srcSub.SetValue("Color", 1, RegistryValueKind.DWord);

                    using (var dst = to.CreateSubKey(test + @"\Copy"))
                    {
                        src.CopyTo(dst);
                    }
                }

                using (var src = from.OpenSubKey(test + @"\Source"))
                using (var dst = to.OpenSubKey(test + @"\Copy"))
                {
                    // Both kind and value are compared for every source name, so a value copied
                    // under a different kind fails here.
                    foreach (var name in src.GetValueNames())
                    {
                        Assert.Equal(src.GetValueKind(name), dst.GetValueKind(name));
                        Assert.Equal(src.GetValue(name), dst.GetValue(name));
                    }
                    // The source holds six values. The subkey's Color must arrive under the nested
                    // path rather than as a seventh value.
                    Assert.Equal(6, dst.GetValueNames().Length);
                    Assert.Equal(1, dst.OpenSubKey(@"Printers\Office").GetValue("Color"));
                }

                // The helpers read from the hive they are called on, and only from it.
                Assert.True(from.GetRegistryValueAsBinaryBool(test + @"\Source", "Flag"));
                Assert.Null(to.GetRegistryValueAsBinary(test + @"\Source", "Flag"));
                Assert.Equal(new byte[] { 0, 1 }, to.GetRegistryValueAsBinary(test + @"\Copy", "Flag"));
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw for a missing key, so cleanup also
                // works when an earlier step failed before creating it.
                Registry.CurrentUser.DeleteSubKeyTree(test, false);
                Registry.LocalMachine.DeleteSubKeyTree(test, false);
            }
        }

        #endregion

        #region Common helpers

        /// <summary>
        /// Cases for Converter.Convert&lt;T&gt;. Null and DBNull give 0 for int, DBNull gives null
        /// for int?, and longs, strings and bytes become ints, enums, Guid and bool.
        /// </summary>
        public static IEnumerable<object[]> Conversions()
        {
            // value, target type, expected
            yield return new object[] { null, typeof(int), 0 };
            yield return new object[] { DBNull.Value, typeof(int), 0 };
            yield return new object[] { DBNull.Value, typeof(int?), null };
            yield return new object[] { 7L, typeof(int?), 7 };
            yield return new object[] { "require", typeof(EmailTLSOption), EmailTLSOption.Require };
            yield return new object[] { 1, typeof(EmailTLSOption), EmailTLSOption.Prefer };
            yield return new object[] { (byte)2, typeof(EmailTLSOption?), EmailTLSOption.Require };
            yield return new object[] { "6f9619ff-8b86-d011-b42d-00c04fc964ff", typeof(Guid), new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff") };
            yield return new object[] { "1", typeof(bool), true };
            yield return new object[] { "0", typeof(bool), false };
            yield return new object[] { "True", typeof(bool), true };
        }

        [Theory]
        [MemberData(nameof(Conversions))]
        public void TheConverterTurnsDatabaseValuesIntoTheirTypes(object value, Type type, object expected)
        {
            // The one-argument Convert is found by reflection because each case's target type is
            // known only at run time. MakeGenericMethod closes it over that type, and Single fails
            // unless exactly one such overload exists.
            var convert = typeof(Converter).GetMethods().Single(m => m.Name == "Convert" && m.GetParameters().Length == 1);
            Assert.Equal(expected, convert.MakeGenericMethod(type).Invoke(null, new[] { value }));
        }

        /// <summary>
        /// Bracketed entries name a resource key. The test looks the text up itself, so the
        /// expected value follows the current culture's resources.
        /// </summary>
        public static IEnumerable<object[]> Descriptions()
        {
            // value, description, or null for the resource text named by the key in brackets
            yield return new object[] { PrintError.PrinterNotExist, "[PrintError_PrinterNotExist]" };
            yield return new object[] { PrinterLanguageTypes.None, "[PrinterLanguageType_None]" };
            yield return new object[] { PrinterLanguageTypes.PCL3_5, "PCL3-5c" };
            yield return new object[] { PrinterLanguageTypes.EMF, "EMF" };
        }

        [Theory]
        [MemberData(nameof(Descriptions))]
        public void AnEnumShowsItsLocalizedOrPlainDescriptionElseItsName(Enum value, string expected)
        {
            if (expected.StartsWith("["))
            {
                // Trim removes the brackets to leave the key. A missing or empty resource fails
                // here instead of matching an empty description.
                expected = Properties.Common.ResourceManager.GetString(expected.Trim('[', ']'));
                Assert.False(string.IsNullOrEmpty(expected));
            }

            Assert.Equal(expected, value.GetDescription());
            // Described<T> is created by reflection for the enum's own type and must show the same
            // text through ToString.
            var described = Activator.CreateInstance(typeof(Described<>).MakeGenericType(value.GetType()), value);
            Assert.Equal(expected, described.ToString());
        }

        [Fact]
        public void ACombinedFlagsValueIsTestedByItsBitsAndShownByItsNames()
        {
            // HasFlag requires every bit of the mask: EditSettings|RunReports is wholly inside
            // granted, but EditSettings|EditBalances is not. No DescriptionAttribute is found for
            // the combined value, and GetDescription joins the set flags' names with ", ".
            var granted = UserPermissions.EditSettings | UserPermissions.RunReports | UserPermissions.ReleaseJobs;
            Assert.True(EnumExtensions.HasFlag(granted, UserPermissions.EditSettings | UserPermissions.RunReports));
            Assert.False(EnumExtensions.HasFlag(granted, UserPermissions.EditSettings | UserPermissions.EditBalances));
            Assert.Equal("EditSettings, RunReports, ReleaseJobs", granted.GetDescription());
            Assert.Null(EnumExtensions.GetEnumAttribute<System.ComponentModel.DescriptionAttribute>(granted));
        }

        [Fact]
        public void ALocalizedDescriptionWithoutTextShowsItsKey()
        {
            // A key absent from the resources falls back to the key itself, not to null or empty
            // text.
            Assert.Equal("No_Such_Key", new LocalizedDescriptionAttribute("No_Such_Key", typeof(Properties.Common)).Description);
        }

        /// <summary>
        /// The declared order Id, Name, Cost is the column order the test expects from ToDataTable.
        /// </summary>
        public class Row
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public decimal? Cost { get; set; }
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("Front desk", 0.25)]
        public void AListBecomesADataTableWithOneTypedColumnPerProperty(string name, double? cost)
        {
            // The first row carries the theory's values, so both the null case and the set case
            // are checked for Name and Cost.
            var rows = new[]
            {
                new Row { Id = 1, Name = name, Cost = (decimal?)cost },
                new Row { Id = 2, Name = "Back office", Cost = 1m },
            };

            var table = rows.ToDataTable();

            // The table is named after the element type.
            Assert.Equal("Row", table.TableName);
            Assert.Equal(new[] { "Id", "Name", "Cost" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Nullable properties give columns of the underlying type; null gives DBNull.
            Assert.Equal(typeof(decimal), table.Columns["Cost"].DataType);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal((object)name ?? DBNull.Value, table.Rows[0]["Name"]);
            Assert.Equal(cost.HasValue ? (object)(decimal)cost : DBNull.Value, table.Rows[0]["Cost"]);
            Assert.Equal("Back office", table.Rows[1]["Name"]);
        }

        /// <summary>
        /// Pages are one-based. Over 1..10 with size 3, page 4 skips 9 items and takes only 10,
        /// page 5 starts past the end and is empty, and page 0 gives the same items as page 1. A
        /// size of 20 returns all ten.
        /// </summary>
        [Theory]
        [InlineData(3, 1, "1 2 3")]
        [InlineData(3, 2, "4 5 6")]
        [InlineData(3, 4, "10")]
        [InlineData(3, 5, "")]
        [InlineData(3, 0, "1 2 3")]
        [InlineData(20, 1, "1 2 3 4 5 6 7 8 9 10")]
        public void APageIsTakenByOneBasedPageNumber(int pageSize, int page, string expected)
        {
            Assert.Equal(expected, string.Join(" ", Enumerable.Range(1, 10).Page(pageSize, page)));
        }

        [Theory]
        [InlineData(false, "b a B A", "A B a b", "b a B A")]
        [InlineData(true, "b a B A", "a A b B", "b a")]
        public void TheComparersSortAndDeduplicateByTheSelectedKey(bool ignoreCase, string names, string sorted, string distinct)
        {
            var comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            // Order records each item's input position. Ignoring case, "b a B A" sorts to "a A b
            // B" because the ties keep that order.
            var items = names.Split(' ').Select((n, i) => (Name: n, Order: i));

            // OrderBy is stable: names equal by the comparer keep their order.
            var byName = new DynamicComparer<(string Name, int Order), string>(x => x.Name, comparer);
            Assert.Equal(sorted, string.Join(" ", items.OrderBy(x => x, byName).Select(x => x.Name)));

            // Distinct keeps the first item for each key. Ignoring case, "b" and "a" come first,
            // so "B" and "A" are dropped; with Ordinal all four stay.
            var unsorted = names.Split(' ').Select(n => new { Name = n });
            Assert.Equal(distinct, string.Join(" ", unsorted.Distinct(x => x.Name, comparer).Select(x => x.Name)));
        }

        /// <summary>
        /// A field is the name in square brackets, a parameter is the name after "@", and an update
        /// joins the two with " = ".
        /// </summary>
        [Theory]
        [InlineData("Id", "[Id]", "@Id", "[Id] = @Id")]
        [InlineData("PrinterName", "[PrinterName]", "@PrinterName", "[PrinterName] = @PrinterName")]
        public void TheSqlFieldBuildersPairAColumnWithItsParameter(string name, string field, string parameter, string update)
        {
            Assert.Equal(field, name.AsDatabaseField());
            Assert.Equal(parameter, name.AsDatabaseParameter());
            Assert.Equal(update, name.AsDatabaseUpdate());
        }

        #endregion
    }
}
