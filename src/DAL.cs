/*
 * Runs every query against the SQLite database named by the "water" connection string. Each public
 * method passes its SQL, with placeholders numbered @p0, @p1 and so on, plus the values for them,
 * to one of three helpers. Each helper opens its own connection and disposes it when done:
 * gettable fills a DataTable, getvalue returns the first column of the first row, and execute
 * returns the number of rows affected. The public methods then turn those results into the tables
 * or status strings that pages read.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

public class DAL
{
    /// <summary>
    /// Read once when each DAL is constructed; if there is no "water" entry, ConnectionStrings
    /// returns null and construction throws.
    /// </summary>
    string cs = ConfigurationManager.ConnectionStrings["water"].ConnectionString;

    SqliteCommand command(SqliteConnection con, string sql, object[] values)
    {
        SqliteCommand cmd = new SqliteCommand(sql, con);
        // The placeholder name comes from the array position, so values must be given in
        // placeholder order. In updtceprofie, reg_id is passed first because the SQL calls it @p0.
        for (int i = 0; i < values.Length; i++)
        {
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        }
        return cmd;
    }
    DataTable gettable(string sql, params object[] values)
    {
        DataTable dt = new DataTable();
        using (SqliteConnection con = new SqliteConnection(cs))
        {
            // The data adapter opens and closes the connection itself during Fill, so no Open call
            // is needed here.
            new SqliteDataAdapter(command(con, sql, values)).Fill(dt);
        }
        return dt;
    }
    object getvalue(string sql, params object[] values)
    {
        using (SqliteConnection con = new SqliteConnection(cs))
        {
            con.Open();
            // ExecuteScalar yields null when the query returns no rows, and empforgetpass relies
            // on that.
            return command(con, sql, values).ExecuteScalar();
        }
    }
    int execute(string sql, params object[] values)
    {
        using (SqliteConnection con = new SqliteConnection(cs))
        {
            con.Open();
            return command(con, sql, values).ExecuteNonQuery();
        }
    }

    public DataTable Ceprofile(string email)
    {
        return gettable("select reg_id, reg_fname, reg_lname, reg_uname, reg_age, reg_date, reg_email, reg_cno, reg_add, reg_pin, reg_cityid, reg_img from emp_reg where reg_email = @p0", email);
    }
    public string getuserct(int cityid)
    {
        // For a cityid with no row the result is null, which Convert.ToString turns into an empty
        // string.
        return Convert.ToString(getvalue("select cityname from city where cityid = @p0", cityid));
    }
    public DataTable ddlcity()
    {
        return gettable("select cityid, cityname from city order by cityid");
    }
    public void updtceprofie(EMP_REG_BAL rb)
    {
        execute("update emp_reg set reg_fname = @p1, reg_lname = @p2, reg_age = @p3, reg_uname = @p4, reg_email = @p5, reg_add = @p6, reg_pin = @p7, reg_cityid = @p8, reg_cno = @p9, reg_img = @p10 where reg_id = @p0",
            rb.reg_id, rb.reg_fname, rb.reg_lname, rb.reg_age, rb.reg_uname, rb.reg_email, rb.reg_add, rb.reg_pin, rb.reg_cityid, rb.reg_cno, rb.reg_img);
    }
    public void savepropicemp(int id, string pic)
    {
        execute("update emp_reg set reg_img = @p1 where reg_id = @p0", id, pic);
    }
    public string cecmppass(string email, string pass)
    {
        object n = getvalue("select count(*) from emp_reg where reg_email = @p0 and reg_pass = @p1", email, pass);
        // count(*) always returns one row, so n is never null. For example, one matching row gives
        // 1 and the matched text.
        return Convert.ToInt32(n) > 0 ? "PASSWORD MATCHED" : "PASSWORD NOT MATCHED";
    }
    public string cesvpass(string email, string newpass)
    {
        // The count is 0 when no employee has that email, which gives the failure message; the old
        // password is not checked here.
        int n = execute("update emp_reg set reg_pass = @p1 where reg_email = @p0", email, newpass);
        return n > 0 ? "PASSWORD CHANGED SUCCESSFULLY.!!" : "PASSWORD NOT CHANGED.!!";
    }
    public string empforgetpass(string email)
    {
        object pass = getvalue("select reg_pass from emp_reg where reg_email = @p0", email);
        // A null result means no row matched; otherwise the stored value is returned as text.
        return pass == null ? "No Match Found.!!" : pass.ToString();
    }
    public DataTable cecon(long pin)
    {
        // Rows are filtered by pin and returned in con_id order, so callers that page through them
        // see a stable order.
        return gettable("select con_id, con_name, con_add, con_date from connection where con_pin = @p0 order by con_id", pin);
    }
    public DataTable cecmp(long pin)
    {
        return gettable("select cmp_id, cmp_name, cmp_detail, cmp_date from complaint where cmp_pin = @p0 order by cmp_id", pin);
    }
}
