/*
 * Gives the next number of a named sequence from asyseqno, running the read, the duplicate checks
 * and the write-back on the caller's command so they share its connection and transaction. The
 * stored value is raised to mindata if lower, formatted with headstr and zero padding, stepped
 * past numbers already in the configured table and column, checked against maxdata, and its
 * successor is saved.
 */
namespace renrato.Components.SY
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Numbers kept in asyseqno: a number is headstr followed by seqno, padded with zeros to digits;
    /// seqno then moves on by one. A number already in seqtable.seqfld is passed over, and going
    /// past maxdata is an error.
    /// </summary>
    public class VasySeqNo
    {
        private string DBStr = "";

        public string setDBStr
        {
            set { DBStr = value; }
            get { return DBStr; }
        }

        /// <summary>The next number of sequence seqnoname, taken on the caller's command (and transaction).</summary>
        public string NextSeqno(string seqnoname, DateTime dodt, SqlCommand command)
        {
            string headstr, seqtable, seqfld, no;
            int seqno, digits, maxdata;
            command.CommandType = CommandType.Text;
            command.CommandText = "select seqno,digits,mindata,maxdata,headstr,seqtable,seqfld from asyseqno where seqnoname=@seqnoname";
            command.Parameters.AddWithValue("@seqnoname", seqnoname);
            using (SqlDataReader dr = command.ExecuteReader())
            {
                if (!dr.Read())
                {
                    // Cleared before throwing so no leftover parameter rides into the caller's
                    // next statement on this command.
                    command.Parameters.Clear();
                    throw new Exception("asyseqno " + seqnoname + " not found");
                }
                // A blank seqno starts at 0; a null digits gives no padding, and a null maxdata
                // leaves the sequence bounded only by int.MaxValue.
                seqno = dr["seqno"].ToString().Trim().Length == 0 ? 0 : Convert.ToInt32(dr["seqno"].ToString());
                if (!dr.IsDBNull(dr.GetOrdinal("mindata")) && seqno < Convert.ToInt32(dr["mindata"]))
                    seqno = Convert.ToInt32(dr["mindata"]);
                digits = dr.IsDBNull(dr.GetOrdinal("digits")) ? 0 : Convert.ToInt32(dr["digits"]);
                maxdata = dr.IsDBNull(dr.GetOrdinal("maxdata")) ? int.MaxValue : Convert.ToInt32(dr["maxdata"]);
                headstr = dr["headstr"].ToString().Trim();
                seqtable = dr["seqtable"].ToString().Trim();
                seqfld = dr["seqfld"].ToString().Trim();
            }
            // The reader is closed by this point, which the connection needs before it runs
            // another command.
            command.Parameters.Clear();
            while (true)
            {
                if (seqno > maxdata)
                    throw new Exception("asyseqno " + seqnoname + " is past " + maxdata);
                // Example: headstr A, seqno 7, digits 4 gives A0007; if the table already holds
                // A0007, the loop tries A0008.
                no = headstr + seqno.ToString().PadLeft(digits, '0');
                if (seqtable.Length == 0 || seqfld.Length == 0)
                    break;
                // Table and column names cannot be SQL parameters, so they are bracketed into the
                // text and only the candidate number is parameterized.
                command.CommandText = "select count(*) from [" + seqtable + "] where [" + seqfld + "]=@no";
                command.Parameters.AddWithValue("@no", no);
                int used = Convert.ToInt32(command.ExecuteScalar());
                command.Parameters.Clear();
                if (used == 0)
                    break;
                seqno++;
            }
            command.CommandText = "update asyseqno set seqno=@seqno where seqnoname=@seqnoname";
            // Saves the number after the one returned, padded the same way, so returning A0008
            // stores 0009.
            command.Parameters.AddWithValue("@seqno", (seqno + 1).ToString().PadLeft(digits, '0'));
            command.Parameters.AddWithValue("@seqnoname", seqnoname);
            command.ExecuteNonQuery();
            command.Parameters.Clear();
            return no;
        }
    }
}
