/*
 * Records which investigations were ordered for a patient at the current hospital, held as one row
 * per patient ID and hospital in the investigation table. A search first checks that the patient
 * exists (chk_p) and then loads any saved row into the check lists (show), which switches the page
 * into update mode or submit mode. Submit inserts a new row only when none exists yet, and update
 * overwrites the existing row. Both join each list's selected item texts with ", ", and show
 * splits the stored text on that same separator to tick the items again. Every query is scoped by
 * the patient ID copied into lblpid and the hospital ID held in Session["hhid"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public partial class investigation : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing Session["uname"] means no login, so the user is sent to the login page. A
        // logged-in first visit starts with an empty message and with the investigation table and
        // update button hidden until a search finds a patient.
        try
        {

            if (Session["uname"] != null)
            {
                if (!IsPostBack)
                {
                    lblmain_msg.Text = "";
                    // These stay hidden until show() decides between submit and update mode, so
                    // nothing can be saved before a patient ID has been searched.
                    btnupdate.Visible = false; tbl_checkbox.Visible = false;
                }
            }
            else
            {
                Response.Redirect("AccountDeptUserid.aspx");
            }
        }
        catch (Exception)
        {
        }



        // The client handlers are attached on every request, postbacks included. For the two
        // buttons, the value returned by blnkP_invest() becomes the click's return value, so a
        // false return stops the postback.
        this.Page.MaintainScrollPositionOnPostBack = true;

        ImageButton2.Attributes.Add("OnClick", "JavaScript:return blnkP_invest()");
        btnsubmit.Attributes.Add("OnClick", "JavaScript:return blnkP_invest()");
        txtother.Attributes.Add("OnKeyPress", "JavaScript:return max()");
        txtother.Attributes.Add("OnKeyUp", "JavaScript:return max()");
        txtother.Attributes.Add("OnChange", "JavaScript:return max()");
        txtpid.Attributes.Add("OnFocusOut", "javaScript:return chk()");

    }




    /// <summary>
    /// These are instance fields, so each request's page object starts them at 0. They only stop
    /// the insert or update from running a second time within the same request.
    /// </summary>
    private int submit_done = 0, update_done = 0;

    /// <summary>
    /// Joins the selected texts of each check list into one string per category and inserts a
    /// single row with them, the free text, lblpid, the session hospital ID and the session user
    /// name. On success it clears the selections and the search box. Callers must check first that
    /// no row exists for this patient and hospital, as ImageButton1_Click does.
    /// </summary>
    private void insert()
    {
        SqlConnection con = new SqlConnection(common.connect());
        try
        {

            string strblood = "";
            // Builds a ", "-separated list in the items' display order. For example, with items A,
            // B and C where A and C are ticked, the result is "A, C". With nothing ticked it stays
            // "", which show() later treats as "nothing selected".
            for (int i = 0; i <= chk_blood.Items.Count - 1; i++)
            {
                if (chk_blood.Items[i].Selected == true)
                {
                    if (strblood == "")
                    {
                        strblood = strblood + chk_blood.Items[i].Text;
                    }
                    else
                    { strblood = strblood + ", " + chk_blood.Items[i].Text; }

                }

            }

            string strurine = "";
            for (int i = 0; i <= chk_urine.Items.Count - 1; i++)
            {
                if (chk_urine.Items[i].Selected == true)
                {
                    if (strurine == "")
                    {
                        strurine = strurine + chk_urine.Items[i].Text;
                    }
                    else
                    { strurine = strurine + ", " + chk_urine.Items[i].Text; }

                }

            }

            string strstool = "";
            for (int i = 0; i <= chk_stool.Items.Count - 1; i++)
            {
                if (chk_stool.Items[i].Selected == true)
                {
                    if (strstool == "")
                    {
                        strstool = strstool + chk_stool.Items[i].Text;
                    }
                    else
                    { strstool = strstool + ", " + chk_stool.Items[i].Text; }

                }

            }

            string strxray = "";
            for (int i = 0; i <= chk_xray.Items.Count - 1; i++)
            {
                if (chk_xray.Items[i].Selected == true)
                {
                    if (strxray == "")
                    {
                        strxray = strxray + chk_xray.Items[i].Text;
                    }
                    else
                    { strxray = strxray + ", " + chk_xray.Items[i].Text; }

                }

            }

            string strultra = "";
            for (int i = 0; i <= chk_ultra.Items.Count - 1; i++)
            {
                if (chk_ultra.Items[i].Selected == true)
                {
                    if (strultra == "")
                    {
                        strultra = strultra + chk_ultra.Items[i].Text;
                    }
                    else
                    { strultra = strultra + ", " + chk_ultra.Items[i].Text; }

                }

            }

            string strendo = "";
            for (int i = 0; i <= chk_endo.Items.Count - 1; i++)
            {
                if (chk_endo.Items[i].Selected == true)
                {
                    if (strendo == "")
                    {
                        strendo = strendo + chk_endo.Items[i].Text;
                    }
                    else
                    { strendo = strendo + ", " + chk_endo.Items[i].Text; }

                }

            }

            // The other lab tests come from a ListBox rather than a check list, but they are
            // joined the same way so that show() can split them with the same rule.
            string strotest = "";
            for (int i = 0; i < lb_other_test.Items.Count; i++)
            {
                if (lb_other_test.Items[i].Selected == true)
                {
                    if (strotest == "")
                    {
                        strotest = strotest + lb_other_test.Items[i].Text;
                    }
                    else
                    { strotest = strotest + ", " + lb_other_test.Items[i].Text; }

                }

            }



            con.Open();

            // Every value goes in as a parameter, so the joined texts and the free text are never
            // spliced into the SQL.
            string sqlstr = "insert into investigation(blood,ultrasonography,endoscopy,urine,stool,x_ray,other_lab_test,others,pid,hid,user_id) values("
                          + "@blood,@ultra,@endo,@urine,@stool,@xray,@otest,@others,@pid,@hid,@user_id)";


            SqlCommand cmd = new SqlCommand(sqlstr, con);
            cmd.Parameters.AddWithValue("@blood", strblood);
            cmd.Parameters.AddWithValue("@ultra", strultra);
            cmd.Parameters.AddWithValue("@endo", strendo);
            cmd.Parameters.AddWithValue("@urine", strurine);
            cmd.Parameters.AddWithValue("@stool", strstool);
            cmd.Parameters.AddWithValue("@xray", strxray);
            cmd.Parameters.AddWithValue("@otest", strotest);
            cmd.Parameters.AddWithValue("@others", txtother.Text);
            // The patient ID comes from lblpid, which holds the last searched ID, not from the
            // search box. Editing txtpid after a search therefore does not change which patient is
            // saved.
            cmd.Parameters.AddWithValue("@pid", lblpid.Text);
            // A missing or non-numeric Session["hhid"] throws here. The catch below then shows the
            // error, and no row is written.
            cmd.Parameters.AddWithValue("@hid", Convert.ToInt32(Session["hhid"].ToString()));
            cmd.Parameters.AddWithValue("@user_id", Session["uname"].ToString());

            cmd.CommandType = CommandType.Text;

            int result = cmd.ExecuteNonQuery();
            // Any nonzero count counts as success. After a successful insert, only the selections,
            // the free text and the search box are cleared, while lblpid keeps the saved patient's
            // ID.
            if (result != 0)
            {


                chk_blood.SelectedIndex = -1; chk_ultra.SelectedIndex = -1; chk_endo.SelectedIndex = -1;
                chk_urine.SelectedIndex = -1; chk_stool.SelectedIndex = -1; chk_xray.SelectedIndex = -1; lb_other_test.SelectedIndex = -1;
                txtother.Text = ""; txtpid.Text = "";
                lblmsg.Text = "Data Inserted Successfully";
            }
            else
            {
                lblmsg.Text = "Insertion Failed";
            }
        }
        catch (Exception ex)
        {

            // Exceptions are reported in lblmain_msg, while the insert result goes to lblmsg.
            lblmain_msg.Text = ex.Message + " Please contact Nornetec.com for this undesired problem.";
        }

        finally
        {
            con.Close();
        }

    }

    /// <summary>
    /// Guards against a second row for the same patient and hospital. It inserts only when the
    /// select returns no rows, and otherwise tells the user to search instead.
    /// </summary>
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (submit_done == 0)
        {
            lblmain_msg.Text = ""; lblmsg.Text = "";
            
            SqlConnection con = new SqlConnection(common.connect());
            try
            {

                string sqlstr = "select * from investigation where pid=@pid and hid=@hid";

                SqlCommand cmd = new SqlCommand(sqlstr, con);
                cmd.Parameters.AddWithValue("@pid", lblpid.Text);
                cmd.Parameters.AddWithValue("@hid", Convert.ToInt32(Session["hhid"].ToString()));
                cmd.CommandType = CommandType.Text;
                SqlDataAdapter da = new SqlDataAdapter();
                DataSet ds = new DataSet();
                da.SelectCommand = cmd;
                // Fill opens the closed connection itself and closes it again. insert() then works
                // on its own separate connection.
                da.Fill(ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lblmsg.Text = "Patient Already Exists.Click Search To View Entry";
                }
                else
                {
                    insert();
                }

            }
            catch (Exception ex)
            {
                lblmain_msg.Text = ex.Message + " Please contact Nornetec.com for this undesired problem.";
            }

            finally
            {
                con.Close();
                // This is set in finally, so it is set even after an error or an "already exists"
                // result.
                submit_done = 1;
            }
        }
    }
    /// <summary>
    /// An instance field, so each request has its own value; ImageButton2_Click reads it right
    /// after chk_p() sets it.
    /// </summary>
    int patient_found;
    /// <summary>
    /// Sets patient_found to 1 when the patient exists in the patient table for this hospital, and
    /// to 0 when it does not. If the query throws, patient_found is set to -1, the error is shown
    /// and the form is hidden.
    /// </summary>
    private void chk_p()
    {
        SqlConnection con = new SqlConnection(common.connect());
        try
        {

            con.Open();
            string sqlstr = "select pid from patient where pid=@pid and hid=@hid";

            SqlCommand cmd = new SqlCommand(sqlstr, con);
            // This reads the search box directly. ImageButton2_Click has already copied the same
            // value into lblpid before calling here.
            cmd.Parameters.AddWithValue("@pid", txtpid.Text);
            cmd.Parameters.AddWithValue("@hid", Convert.ToInt32(Session["hhid"].ToString()));

            cmd.CommandType = CommandType.Text;

            SqlDataAdapter da = new SqlDataAdapter();

            DataSet ds = new DataSet();

            da.SelectCommand = cmd;

            da.Fill(ds);

            if (ds.Tables[0].Rows.Count > 0)
            {
                patient_found = 1;
            }
            else
            {
                patient_found = 0;
            }

        }
        catch (Exception ex)
        {
            patient_found = -1;
            lblmain_msg.Text = ex.Message + " Please contact Nornetec.com for this undesired problem.";
            tbl_checkbox.Visible = false; btnupdate.Visible = false; btnsubmit.Visible = false;
        }
        finally
        {
            con.Close();
        }
    }

    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {

        // lblpid becomes the patient ID that show(), insert() and the update all use from now on.
        lblpid.Text = txtpid.Text;
        lblmain_msg.Text = ""; lblmsg.Text = ""; lbl_state.Text = "";
        // The previous patient's ticks and text are cleared before loading. Otherwise show() would
        // add the new patient's selections on top of the old ones, since it only ever sets
        // Selected to true.
        chk_blood.SelectedIndex = -1; chk_ultra.SelectedIndex = -1; chk_endo.SelectedIndex = -1;
        chk_urine.SelectedIndex = -1; chk_stool.SelectedIndex = -1; chk_xray.SelectedIndex = -1; lb_other_test.SelectedIndex = -1;
        txtother.Text = "";
        chk_p();
        // Any value of patient_found other than 0 or 1 (a failed lookup) leaves the page as chk_p()
        // left it.
        if (patient_found == 1)
        {
            show();
        }
        else if (patient_found == 0)
        {
            lblmain_msg.Text = "Patient ID Does not Exists";
            tbl_checkbox.Visible = false;
            btnupdate.Visible = false; btnsubmit.Visible = false;
        }

    }


    /// <summary>
    /// Loads the saved investigation row for lblpid and the session hospital. If a row exists, it
    /// re-ticks the stored items and switches to update mode. If not, it shows an empty form in
    /// submit mode. Only the first matching row is read.
    /// </summary>
    private void show()
    {
        SqlConnection con = new SqlConnection(common.connect());
        try
        {

            con.Open();
            string sqlstr = "select * from investigation where pid=@pid and hid=@hid";
           
            SqlCommand cmd = new SqlCommand(sqlstr, con);
            cmd.Parameters.AddWithValue("@pid", lblpid.Text);
            cmd.Parameters.AddWithValue("@hid", Convert.ToInt32(Session["hhid"].ToString()));

            cmd.CommandType = CommandType.Text;

            SqlDataAdapter da = new SqlDataAdapter();

            DataSet ds = new DataSet();

            da.SelectCommand = cmd;

            da.Fill(ds);
            // A row exists, so the page goes into update mode, with the submit button hidden so a
            // second insert cannot start from here.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtother.Text = ds.Tables[0].Rows[0]["others"].ToString();
                lblmain_msg.Text = "Previous entry found";
                tbl_checkbox.Visible = true;
                btnupdate.Visible = true; btnsubmit.Visible = false;
                lbl_state.Text = "Click on the checkbox beside investigation name(s) and then click on Update button to update the patient's investigation details.";

                // The stored text is split by the same ", " rule that insert() and the update use.
                // This round trip only holds while no item's text itself contains a comma.
                string strblood = ds.Tables[0].Rows[0]["blood"].ToString();
                string stritem = "";
                if (strblood != "")
                {
                    int j = 1;

                    while (j > 0)
                    {
                        if (strblood.Contains(","))
                        {
                            stritem = strblood.Substring(0, strblood.IndexOf(','));
                            // The +2 skips both the comma and the following space. For example,
                            // "A, B, C" gives the item "A" and leaves "B, C". The next pass gives
                            // "B" and leaves "C", which has no comma, so C is ticked and the loop
                            // breaks.
                            strblood = strblood.Substring(strblood.IndexOf(',') + 2);
                            chk_blood.Items.FindByText(stritem).Selected = true;
                            // The loop continues while text remains. A remainder that became
                            // empty, such as one left after a trailing ", ", ends the loop without
                            // another lookup.
                            j = strblood.Length;
                        }
                        else
                        {
                            chk_blood.Items.FindByText(strblood).Selected = true;
                            break;
                        }
                    }
                }

                // The same split-and-tick pattern as for the blood list, applied to the
                // ultrasonography column and chk_ultra.
                string strultra = ds.Tables[0].Rows[0]["ultrasonography"].ToString();
                stritem = "";
                if (strultra != "")
                {
                    int k = 1;

                    while (k > 0)
                    {
                        if (strultra.Contains(","))
                        {
                            stritem = strultra.Substring(0, strultra.IndexOf(','));
                            strultra = strultra.Substring(strultra.IndexOf(',') + 2);
                            chk_ultra.Items.FindByText(stritem).Selected = true;
                            k = strultra.Length;
                        }
                        else
                        {
                            chk_ultra.Items.FindByText(strultra).Selected = true;
                            break;
                        }
                    }
                }

                string strendo = ds.Tables[0].Rows[0]["endoscopy"].ToString();
                stritem = "";
                if (strendo != "")
                {
                    int l = 1;

                    while (l > 0)
                    {
                        if (strendo.Contains(","))
                        {
                            stritem = strendo.Substring(0, strendo.IndexOf(','));
                            strendo = strendo.Substring(strendo.IndexOf(',') + 2);
                            chk_endo.Items.FindByText(stritem).Selected = true;
                            l = strendo.Length;
                        }
                        else
                        {
                            chk_endo.Items.FindByText(strendo).Selected = true;
                            break;
                        }
                    }
                }
                string strurine = ds.Tables[0].Rows[0]["urine"].ToString();
                stritem = "";
                if (strurine != "")
                {
                    int m = 1;

                    while (m > 0)
                    {
                        if (strurine.Contains(","))
                        {
                            stritem = strurine.Substring(0, strurine.IndexOf(','));
                            strurine = strurine.Substring(strurine.IndexOf(',') + 2);
                            chk_urine.Items.FindByText(stritem).Selected = true;
                            m = strurine.Length;
                        }
                        else
                        {
                            chk_urine.Items.FindByText(strurine).Selected = true;
                            break;
                        }
                    }
                }

                string strstool = ds.Tables[0].Rows[0]["stool"].ToString();
                stritem = "";
                if (strstool != "")
                {
                    int n = 1;

                    while (n > 0)
                    {
                        if (strstool.Contains(","))
                        {
                            stritem = strstool.Substring(0, strstool.IndexOf(','));
                            strstool = strstool.Substring(strstool.IndexOf(',') + 2);
                            chk_stool.Items.FindByText(stritem).Selected = true;
                            n = strstool.Length;
                        }
                        else
                        {
                            chk_stool.Items.FindByText(strstool).Selected = true;
                            break;
                        }
                    }
                }
                string strxray = ds.Tables[0].Rows[0]["x_ray"].ToString();
                stritem = "";

                if (strxray != "")
                {
                    int o = 1;

                    while (o > 0)
                    {
                        if (strxray.Contains(","))
                        {
                            stritem = strxray.Substring(0, strxray.IndexOf(','));
                            strxray = strxray.Substring(strxray.IndexOf(',') + 2);
                            chk_xray.Items.FindByText(stritem).Selected = true;
                            o = strxray.Length;
                        }
                        else
                        {
                            chk_xray.Items.FindByText(strxray).Selected = true;
                            break;
                        }
                    }
                }

                // The other lab tests are matched against the ListBox items with the same rule.
                // Each stored text must equal an item's display text exactly.
                string strotest = ds.Tables[0].Rows[0]["other_lab_test"].ToString();
                stritem = "";
                if (strotest != "")
                {
                    int p = 1;

                    while (p > 0)
                    {
                        if (strotest.Contains(","))
                        {
                            stritem = strotest.Substring(0, strotest.IndexOf(','));
                            strotest = strotest.Substring(strotest.IndexOf(',') + 2);
                            lb_other_test.Items.FindByText(stritem).Selected = true;
                            p = strotest.Length;
                        }
                        else
                        {
                            lb_other_test.Items.FindByText(strotest).Selected = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // No saved row was found, so the form is shown empty, with only the submit button
                // available.
                tbl_checkbox.Visible = true;
                lblmain_msg.Text = "";
                lbl_state.Text = "Click on the checkbox beside investigation name(s) and then click on submit button to create patient's investigation report.";
                btnsubmit.Visible = true;
                btnupdate.Visible = false;
            }
        }
        catch (Exception ex)
        {
            // A stored item that is no longer in its list, or a failed query, leaves the entry
            // only partly loaded, so the error is shown and nothing can be updated or submitted.
            lblmain_msg.Text = ex.Message + " Please contact Nornetec.com for this undesired problem.";
            tbl_checkbox.Visible = false; btnupdate.Visible = false; btnsubmit.Visible = false;
        }
        finally
        {
            con.Close();
        }
    }


    /// <summary>
    /// Rebuilds the joined strings from the current selections and overwrites the saved row for
    /// lblpid and the session hospital. The user ID is replaced with the current user, so the row
    /// records the last user who edited it.
    /// </summary>
    protected void btnupdate_Click(object sender, ImageClickEventArgs e)
    {
        if (update_done == 0)
        {
            lblmsg.Text = "";
            SqlConnection con = new SqlConnection(common.connect());
            try
            {

                // The same joining rule as in insert(), so that show() can read back what is
                // written here.
                string strblood = "";
                for (int i = 0; i <= chk_blood.Items.Count - 1; i++)
                {
                    if (chk_blood.Items[i].Selected == true)
                    {
                        if (strblood == "")
                        {
                            strblood = strblood + chk_blood.Items[i].Text;
                        }
                        else
                        { strblood = strblood + ", " + chk_blood.Items[i].Text; }

                    }

                }

                string strurine = "";
                for (int i = 0; i <= chk_urine.Items.Count - 1; i++)
                {
                    if (chk_urine.Items[i].Selected == true)
                    {
                        if (strurine == "")
                        {
                            strurine = strurine + chk_urine.Items[i].Text;
                        }
                        else
                        { strurine = strurine + ", " + chk_urine.Items[i].Text; }

                    }

                }

                string strstool = "";
                for (int i = 0; i <= chk_stool.Items.Count - 1; i++)
                {
                    if (chk_stool.Items[i].Selected == true)
                    {
                        if (strstool == "")
                        {
                            strstool = strstool + chk_stool.Items[i].Text;
                        }
                        else
                        { strstool = strstool + ", " + chk_stool.Items[i].Text; }

                    }

                }

                string strxray = "";
                for (int i = 0; i <= chk_xray.Items.Count - 1; i++)
                {
                    if (chk_xray.Items[i].Selected == true)
                    {
                        if (strxray == "")
                        {
                            strxray = strxray + chk_xray.Items[i].Text;
                        }
                        else
                        { strxray = strxray + ", " + chk_xray.Items[i].Text; }

                    }

                }

                string strultra = "";
                for (int i = 0; i <= chk_ultra.Items.Count - 1; i++)
                {
                    if (chk_ultra.Items[i].Selected == true)
                    {
                        if (strultra == "")
                        {
                            strultra = strultra + chk_ultra.Items[i].Text;
                        }
                        else
                        { strultra = strultra + ", " + chk_ultra.Items[i].Text; }

                    }

                }

                string strendo = "";
                for (int i = 0; i <= chk_endo.Items.Count - 1; i++)
                {
                    if (chk_endo.Items[i].Selected == true)
                    {
                        if (strendo == "")
                        {
                            strendo = strendo + chk_endo.Items[i].Text;
                        }
                        else
                        { strendo = strendo + ", " + chk_endo.Items[i].Text; }

                    }

                }

                string strotest = "";
                for (int i = 0; i < lb_other_test.Items.Count; i++)
                {
                    if (lb_other_test.Items[i].Selected == true)

                    {
                        if (strotest == "")
                        {
                            strotest = strotest + lb_other_test.Items[i].Text;
                        }
                        else
                        { strotest = strotest + ", " + lb_other_test.Items[i].Text; }

                    }

                }



                con.Open();

                // Every category column is overwritten. A category with nothing ticked is saved as
                // "", which clears the stored selection for it.
                string sqlstr = "update investigation set blood=@blood,ultrasonography=@ultra,endoscopy=@endo,urine=" +
                                 "@urine,stool=@stool,x_ray=@xray,other_lab_test=@otest,others=" +
                                 "@others,user_id=@user_id where pid=@pid and hid=@hid";
                SqlCommand cmd = new SqlCommand(sqlstr, con);
                cmd.Parameters.AddWithValue("@blood", strblood);
                cmd.Parameters.AddWithValue("@ultra", strultra);
                cmd.Parameters.AddWithValue("@endo", strendo);
                cmd.Parameters.AddWithValue("@urine", strurine);
                cmd.Parameters.AddWithValue("@stool", strstool);
                cmd.Parameters.AddWithValue("@xray", strxray);
                cmd.Parameters.AddWithValue("@otest", strotest);
                cmd.Parameters.AddWithValue("@others", txtother.Text);
                cmd.Parameters.AddWithValue("@user_id", Session["uname"].ToString());
                cmd.Parameters.AddWithValue("@pid", lblpid.Text);
                cmd.Parameters.AddWithValue("@hid", Convert.ToInt32(Session["hhid"].ToString()));

                cmd.CommandType = CommandType.Text;

                int result = cmd.ExecuteNonQuery();
                // Only exactly one affected row counts as success. Zero rows, for example when no
                // row matches this patient and hospital, shows the failure message.
                if (result == 1)
                {
                    lblmsg.Text = "Data Updated Successfully";
                    // After a successful update the buttons switch to submit mode while the row
                    // still exists. A submit then finds that row and only shows the "already
                    // exists" message.
                    btnupdate.Visible = false; btnsubmit.Visible = true;
                }
                else
                {
                    lblmsg.Text = "Updation Failed";
                }
            }
            catch (Exception ex)
            {

                // Unlike insert() and show(), errors here are written to lblmsg rather than
                // lblmain_msg.
                lblmsg.Text = ex.Message + " Please contact Nornetec.com for this undesired problem.";
            }

            finally
            {
                con.Close();
                // This is set in finally, so it is set even when the update failed.
                update_done = 1;
            }
        }

    }
    #region Web Form Designer generated code
    /// <summary>
    /// InitializeComponent runs before base.OnInit, so the search and update click handlers are
    /// attached before the page's Init event is raised.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }


    /// <summary>
    /// Wires the search and update button click handlers.
    /// </summary>
    protected void InitializeComponent()
    {
        this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
        this.btnupdate.Click += new System.Web.UI.ImageClickEventHandler(this.btnupdate_Click);

    }
    #endregion


    /// <summary>
    /// Abandoning the session removes Session["uname"], so any later request to this page is sent
    /// back to the login page by Page_Load.
    /// </summary>
    protected void lnklogout_Click(object sender, EventArgs e)
    {
        Session.Abandon();

        Response.Redirect("AccountDeptUserid.aspx");
    }
    /// <summary>
    /// This is a plain redirect to the discharge details page. Unsaved selections on this page are
    /// not kept.
    /// </summary>
    protected void btnback_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("discharge_details.aspx");
    }
}
