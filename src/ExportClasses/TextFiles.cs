/*
 * Moves tables to and from delimited text. GetData splits a file into records with ReadRecords, a
 * character-by-character parser that understands quoted fields, and adds each record as a row.
 * StoreData writes every table of a DataSet as comma-separated lines, passing each field through
 * Quote into the quoted form that ReadRecords parses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Mantra.ExportClasses
{
    /// <summary>
    /// Delimited text files: read one into a table, write each table of a set to a .csv file.
    /// A field holding the delimiter, a quote or a line break is quoted, its quotes doubled.
    /// </summary>
    public class TextFiles
    {
        /// <summary>
        /// Only the first character of delimiter is used, so the string must not be empty. Columns
        /// grow to fit the widest record seen and get default names, so the first line is loaded as
        /// data and shorter rows leave their remaining cells null.
        /// </summary>
        public static DataTable GetData(string fileName, string delimiter)
        {
            DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(fileName));
            foreach (List<string> fields in ReadRecords(File.ReadAllText(fileName), delimiter[0]))
            {
                while (dt.Columns.Count < fields.Count)
                    dt.Columns.Add();
                dt.Rows.Add(fields.ToArray());
            }
            return dt;
        }

        /// <summary>
        /// Each table gets a header line of column names and then one line per row, always
        /// comma-separated, in a file named after the table that replaces any file of that name.
        /// </summary>
        public static void StoreData(DataSet data, string folder)
        {
            foreach (DataTable dt in data.Tables)
            {
                StringBuilder sb = new StringBuilder();
                List<string> fields = new List<string>();
                foreach (DataColumn column in dt.Columns)
                    fields.Add(Quote(column.ColumnName));
                sb.AppendLine(string.Join(",", fields));
                foreach (DataRow dr in dt.Rows)
                {
                    fields.Clear();
                    foreach (object value in dr.ItemArray)
                        fields.Add(Quote(Convert.ToString(value)));
                    sb.AppendLine(string.Join(",", fields));
                }
                File.WriteAllText(Path.Combine(folder, dt.TableName + ".csv"), sb.ToString());
            }
        }

        private static string Quote(string field)
        {
            // Example: the field He said "hi" becomes "He said ""hi""", while abc is returned
            // unchanged.
            if (field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return field;
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        private static IEnumerable<List<string>> ReadRecords(string text, char delimiter)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            // Outside quotes, a quote mark starts quoting anywhere in a field; inside quotes, a
            // doubled quote adds one quote and a single quote ends quoting, so delimiters and line
            // breaks inside quotes stay in the field.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    // A CR LF pair ends one record, not two; a lone CR or LF also ends a record,
                    // and a blank line yields a record with one empty field.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    fields.Add(field.ToString());
                    field.Clear();
                    yield return fields;
                    fields = new List<string>();
                }
                else
                    field.Append(c);
            }
            // A last record with no line break after it is still returned, but text ending in a
            // line break yields no extra empty record; empty text yields no records.
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                yield return fields;
            }
        }
    }
}
