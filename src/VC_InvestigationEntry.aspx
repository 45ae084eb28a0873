<%@ Page Language="C#" AutoEventWireup="true" Inherits="investigation" %>
<%@ Register TagPrefix="uc" Namespace="ASP" Assembly="investigation" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Investigation Entry</title>
    <script type="text/javascript">
        // Search and Submit post back only when a patient ID has been typed.
        function blnkP_invest() {
            if (document.getElementById('txtpid').value.replace(/^\s+|\s+$/g, '') == '') {
                alert('Please enter the Patient ID.');
                return false;
            }
            return true;
        }
        // The free text is stored in investigation.others, varchar(500) in schema.sql.
        function max() {
            var box = document.getElementById('txtother');
            if (box.value.length >= 500) {
                box.value = box.value.substring(0, 500);
                return false;
            }
            return true;
        }
        // A patient ID holds letters and digits only.
        function chk() {
            if (!/^[A-Za-z0-9]*$/.test(document.getElementById('txtpid').value)) {
                alert('The Patient ID may hold letters and digits only.');
                return false;
            }
            return true;
        }
    </script>
</head>
<body>
<form id="Form1" runat="server">
    <uc:header_patient_ascx ID="Header_patient1" runat="server" />
    <uc:username_ascx ID="UserName1" runat="server" />
    <asp:LinkButton ID="lnklogout" runat="server" Text="Logout" OnClick="lnklogout_Click" />
    <uc:sidemenu_patient_ascx ID="Sidemenu_patient1" runat="server" />
    <uc:sidemenu_medical_ascx ID="Sidemenu_medical1" runat="server" />

    <p>
        Patient ID: <asp:TextBox ID="txtpid" runat="server" MaxLength="20" />
        <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Search" />
        <asp:Label ID="lblpid" runat="server" />
    </p>
    <p><asp:Label ID="lblmain_msg" runat="server" /></p>
    <p><asp:Label ID="lbl_state" runat="server" /></p>

    <table id="tbl_checkbox" runat="server">
        <tr>
            <td>Blood<asp:CheckBoxList ID="chk_blood" runat="server">
                <asp:ListItem>CBC</asp:ListItem>
                <asp:ListItem>ESR</asp:ListItem>
                <asp:ListItem>Blood Sugar</asp:ListItem>
                <asp:ListItem>Blood Group</asp:ListItem>
                <asp:ListItem>Lipid Profile</asp:ListItem>
            </asp:CheckBoxList></td>
            <td>Urine<asp:CheckBoxList ID="chk_urine" runat="server">
                <asp:ListItem>Routine Examination</asp:ListItem>
                <asp:ListItem>Culture</asp:ListItem>
                <asp:ListItem>Microalbumin</asp:ListItem>
            </asp:CheckBoxList></td>
            <td>Stool<asp:CheckBoxList ID="chk_stool" runat="server">
                <asp:ListItem>Routine Examination</asp:ListItem>
                <asp:ListItem>Occult Blood</asp:ListItem>
                <asp:ListItem>Culture</asp:ListItem>
            </asp:CheckBoxList></td>
        </tr>
        <tr>
            <td>X-Ray<asp:CheckBoxList ID="chk_xray" runat="server">
                <asp:ListItem>Chest PA View</asp:ListItem>
                <asp:ListItem>Abdomen</asp:ListItem>
                <asp:ListItem>Spine</asp:ListItem>
            </asp:CheckBoxList></td>
            <td>Ultrasonography<asp:CheckBoxList ID="chk_ultra" runat="server">
                <asp:ListItem>Whole Abdomen</asp:ListItem>
                <asp:ListItem>Pelvis</asp:ListItem>
                <asp:ListItem>KUB</asp:ListItem>
            </asp:CheckBoxList></td>
            <td>Endoscopy<asp:CheckBoxList ID="chk_endo" runat="server">
                <asp:ListItem>Upper GI Endoscopy</asp:ListItem>
                <asp:ListItem>Colonoscopy</asp:ListItem>
            </asp:CheckBoxList></td>
        </tr>
        <tr>
            <td>Other Lab Tests<br /><asp:ListBox ID="lb_other_test" runat="server" SelectionMode="Multiple" Rows="4">
                <asp:ListItem>Liver Function Test</asp:ListItem>
                <asp:ListItem>Kidney Function Test</asp:ListItem>
                <asp:ListItem>Thyroid Profile</asp:ListItem>
                <asp:ListItem>ECG</asp:ListItem>
            </asp:ListBox></td>
            <td colspan="2">Others<br /><asp:TextBox ID="txtother" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td>
        </tr>
        <tr>
            <td colspan="3">
                <asp:ImageButton ID="btnsubmit" runat="server" AlternateText="Submit" OnClick="ImageButton1_Click" />
                <asp:ImageButton ID="btnupdate" runat="server" AlternateText="Update" />
            </td>
        </tr>
    </table>

    <p><asp:Label ID="lblmsg" runat="server" /></p>
    <asp:ImageButton ID="btnback" runat="server" AlternateText="Back" OnClick="btnback_Click" />
    <uc:footer_ascx ID="Footer1" runat="server" />
</form>
</body>
</html>
