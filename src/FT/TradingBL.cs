using System.Configuration;
using FT.GenericBL;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace FT.TradingBL
{
    public static class ConfigManager
    {
        /// <summary>The texts of the Accept and Reject buttons, joined by |.</summary>
        public static string ADDENDUM_NOTICE_BUTTONS_TEXT
        {
            get { return ConfigurationManager.AppSettings["ADDENDUM_NOTICE_BUTTONS_TEXT"]; }
        }

        public static string ADDENDUM_NOTICE_DISPLAY_FLAG
        {
            get { return ConfigurationManager.AppSettings["ADDENDUM_NOTICE_DISPLAY_FLAG"]; }
        }
    }

    /// <summary>A user's addendum notices and the status the user gives them.</summary>
    public class AddedumNotice
    {
        public string Mode { get; set; }
        public string UserId { get; set; }
        public string GroupID { get; set; }
        public int NoticeID { get; set; }
        public int AcceptOrRejectStatus { get; set; }
        public string ClientIPAddress { get; set; }
        public FT.Constant.Constants.AddendumNoticeProducts FromProduct { get; set; }
        public FT.Constant.Constants.AddendumNotice_ActionOnRejectType ActionOnRejectType { get; set; }

        /// <summary>The notices of the user's group that the user has not accepted, as one row of |-joined lists.</summary>
        public GenericResponse GetAccepetdNoticeStatus()
        {
            Database objDb = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
            GenericResponse objResp = new GenericResponse();
            objResp.ResponseDataset = objDb.ExecuteDataSet("stp_GetAcceptedNoticeStatus", UserId, GroupID, ActionOnRejectType);
            objResp.ResponseStatus = true;
            return objResp;
        }

        /// <summary>Stores this notice's status for the user.</summary>
        public GenericResponse SaveNoticeStatusDetails()
        {
            Database objDb = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
            string strResults = (string)objDb.ExecuteScalar("stp_NoticeStatus", Mode, UserId, GroupID, NoticeID, ClientIPAddress, string.Empty, AcceptOrRejectStatus, FromProduct);
            GenericResponse objResp = new GenericResponse();
            objResp.ResponseStatus = strResults == null;
            return objResp;
        }
    }
}
