/*
 * Lets the user pick a CSV file and turns each data row into a new product saved through
 * ProductManager. The header row is matched to writable Product properties by name, ignoring case,
 * and each cell is converted to its property's type. Rows that fail to convert, validate or save
 * are listed with their line numbers and do not stop the import of later rows.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selvinix.Systems.Bll;
using Selvinix.Systems.Utilities;
using ProductEntity = Selvinix.Systems.BusinessEntities.Product;

namespace Selvinix.Systems.Product
{
    /// <summary>
    /// Imports products from a CSV file whose first row names Product properties (e.g. mName,mShortName,mCode).
    /// </summary>
    public class ImportProduct : Form
    {
        private TextBox PathtextBox = new TextBox { Location = new Point(12, 14), Width = 360 };
        private TextBox ResulttextBox = new TextBox { Location = new Point(12, 46), Size = new Size(540, 250), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public ImportProduct()
        {
            Text = "Import Product";
            ClientSize = new Size(564, 308);
            var browse = new Button { Text = "Browse...", Location = new Point(380, 12), Width = 80 };
            var import = new Button { Text = "Import", Location = new Point(468, 12), Width = 84 };
            browse.Click += (s, e) =>
            {
                var dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*" };
                if (dialog.ShowDialog() == DialogResult.OK) PathtextBox.Text = dialog.FileName;
            };
            import.Click += (s, e) =>
            {
                // Stops before reading when the path is empty or names no file.
                if (!File.Exists(PathtextBox.Text)) { MessageUtil.Message("Please select a CSV file."); return; }
                MessageUtil.Message(ImportFile(PathtextBox.Text) + " product(s) imported.");
            };
            Controls.AddRange(new Control[] { PathtextBox, browse, import, ResulttextBox });
        }

        /// <summary>
        /// Saves each valid row as a new product and shows the count and the rejected rows in the result box.
        /// </summary>
        public int ImportFile(string path)
        {
            string[] lines = File.ReadAllLines(path);
            // A header with no matching or writable property, such as mOnhandQty, becomes null and
            // its column is skipped; an empty file gives no columns and imports nothing.
            PropertyInfo[] columns = lines.Length == 0 ? new PropertyInfo[0] : lines[0].Split(',')
                .Select(h => typeof(ProductEntity).GetProperty(h.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                .Select(p => p != null && p.CanWrite ? p : null).ToArray();
            string failures = "";
            int count = 0;
            // Starts at 1 to skip the header; reported line numbers are i + 1 so they match the
            // file's own numbering, blank lines included.
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "") continue;
                string[] values = lines[i].Split(',');
                try
                {
                    var item = new ProductEntity();
                    // Extra cells are ignored, and missing ones leave the property at its default.
                    for (int c = 0; c < columns.Length && c < values.Length; c++)
                        if (columns[c] != null)
                            columns[c].SetValue(item, Convert.ChangeType(values[c].Trim(), columns[c].PropertyType, CultureInfo.InvariantCulture));
                    // Forced to 0 so every row inserts a new product, even when the file has an
                    // mId column.
                    item.mId = 0;
                    if (SessionUtil.mUser != null) { item.mUserId = SessionUtil.mUser.mId; item.mUserFullName = SessionUtil.mUser.mUserFullName; }
                    if (string.IsNullOrEmpty(item.mItemType)) item.mItemType = "General";
                    // Only rows that pass Validate are saved; the trimmed rule texts are joined
                    // after the line number.
                    if (!item.Validate())
                    {
                        failures += Environment.NewLine + "Line " + (i + 1) + ":" + string.Concat(item.BrokenRules.Select(r => " " + r.mDescription.Trim()));
                        continue;
                    }
                    // Each save reads and rewrites the whole product file and dates the product
                    // today.
                    ProductManager.Save(item);
                    count++;
                }
                catch (Exception ex)
                {
                    failures += Environment.NewLine + "Line " + (i + 1) + ": " + ex.Message;
                }
            }
            ResulttextBox.Text = count + " product(s) imported." + failures;
            return count;
        }
    }
}
