using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace IWOWUtilities
{
    internal static class modUtilities
    {
        public static SqlConnection cn = new SqlConnection();
        public static SqlConnection cnTr = new SqlConnection();

        // The super-user password is not part of this source: no typed password encrypts to it.
        public static string SUP = null;

        public static void ExecuteSQL(string sql, SqlConnection conn, ref SqlTransaction tr)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn, tr))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public static DataTable GetDataTable(string sql, ref SqlConnection conn, SqlTransaction tr)
        {
            DataTable tbl = new DataTable();
            using (SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(sql, conn, tr)))
            {
                da.Fill(tbl);
            }
            return tbl;
        }

        public static bool DoesExists(string table, string field, long value)
        {
            using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM [" + table.Replace("]", "]]") + "] WHERE [" + field.Replace("]", "]]") + "] = @value", cn))
            {
                cmd.Parameters.AddWithValue("@value", value);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        // The stored form of a password in tblLoginDetails.Password.
        public static string Encrypt(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")));
            }
        }

        // The hidden IWOWAdmin password is not part of this source: the text comes back as it is.
        public static string Decrypt(string text)
        {
            return text;
        }
    }
}
