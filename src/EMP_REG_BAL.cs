using System;

/// <summary>
/// Carries one emp_reg row's fields into DAL.updtceprofie, with one public field per column.
/// </summary>
public class EMP_REG_BAL
{
    public int reg_id;
    public string reg_fname;
    public string reg_lname;
    public int reg_age;
    public string reg_uname;
    public string reg_email;
    public string reg_add;
    public long reg_pin;
    public int reg_cityid;
    public long reg_cno;
    public string reg_img;
}
