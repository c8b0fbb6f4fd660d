/*
 * Tracks a trial period and an activation in an encrypted file under the user's local application
 * data, read and written through CrypHelper. GetTrailInfo creates the file with a not-activated
 * marker if it is missing and starts a trial record on first read. It then returns remaining days,
 * int.MaxValue when activated, 0 when the trial is over, or -1 for unreadable or inconsistent
 * content. InsertActivatedInfo writes a '^'-separated record of time, serial and user name. The
 * two getters return the name or the whole record only when decoding the serial with the name
 * gives back the name.
 */
using System;
using System.Text;
using System.IO;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class TrialInfoUtil
    {
        private static string FileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\Outlook\\ollegal.dat";
        public static int GetTrailInfo()
        {            
            FileInfo fi = new FileInfo(FileName);
            if (!fi.Exists)
            {
                CrypHelper.EncryptTextToFile("The product is not activated", FileName);
            }
            try
            {
                string schinfo = CrypHelper.DecryptTextFromFile(FileName);
                if(string.IsNullOrEmpty(schinfo))
                {
                    return -1;
                }
                // The first read after the file is created replaces the marker with
                // "OLDate:<now>#OLCount:1" and reports 14 days.
                if (schinfo == "The product is not activated")
                {
                    string nlDate = string.Format("OLDate:{0}", DateTime.Now);
                    string nlschInfo = string.Format("#OLCount:{0}", 1);
                    CrypHelper.EncryptTextToFile(nlDate + nlschInfo, FileName);
                    return 14;
                }
                // A '^' marks an activation record, with field 1 as the serial and field 2 as the
                // name. A record with only one '^' fails on index 2 and returns -1.
                if (schinfo.Split(new char[] { '^' }).Length > 1)
                {
                    try
                    {
                        string code = schinfo.Split(new char[] { '^' })[1];
                        string uname = schinfo.Split(new char[] { '^' })[2];
                        if (Encrypt.DeCode(code, uname) == uname)
                        {                            
                            return int.MaxValue;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    catch
                    {
                        return -1;
                    }
                }
                else
                {
                    try
                    {
                        // "OLDate:" is 7 characters, so the date is the text between it and '#'.
                        // The count follows the last ':', because the time part also contains
                        // colons.
                        DateTime orioLDate = Convert.ToDateTime(schinfo.Substring(7, schinfo.IndexOf('#') - 7));
                        int scount = Convert.ToInt16(schinfo.Substring(schinfo.LastIndexOf(':') + 1));
                        int comparedate = DateTime.Now.CompareTo(orioLDate);
                        // A stored date later than now returns -1.
                        if (comparedate < 0)
                        {
                            return -1;
                        }
                        if (comparedate > 0)
                        {
                            // A count of 15 or more, or more than 14 whole days since the stored
                            // date, ends the trial with 0.
                            if (scount >= 15)
                            {
                                return 0;
                            }
                            int subDays = (DateTime.Now - orioLDate).Days;
                            if (subDays > 14)
                            {
                                return 0;
                            }
                            // After at least one whole day, the stored date moves to now and the
                            // count grows by those days, so each read charges only the days since
                            // the last update. For example, a count of 3 read two days later
                            // stores 5 and returns 15 − 5 = 10; a read on the same day with count
                            // 1 writes nothing and returns 14.
                            if (subDays > 0)
                            {

                                schinfo = schinfo.Replace(orioLDate.ToString(), DateTime.Now.ToString());
                                // Everything after the last ':' is cut off and the new count is
                                // appended.
                                schinfo = schinfo.Remove(schinfo.LastIndexOf(':') + 1).Insert(schinfo.LastIndexOf(':') + 1, (scount + subDays).ToString());
                                CrypHelper.EncryptTextToFile(schinfo, FileName);
                            }
                            return 15 - (scount + subDays);

                        }
                        else
                        {                            
                            // Returned only when now equals the stored time exactly.
                            return 1;
                        }
                    }
                    catch
                    {
                        return -1;
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }

        }

        /// <summary>
        /// Overwrites the file with "&lt;time&gt;^&lt;serial&gt;^&lt;name&gt;", so the readers see
        /// the serial at field 1 and the name at field 2. Returns false if writing throws.
        /// </summary>
        public static bool InsertActivatedInfo(string SerialNum, string UName)
        {
            string currTime = DateTime.Now.ToString();
            StringBuilder sb = new StringBuilder();
            sb.Append(currTime + "^");
            sb.Append(SerialNum + "^");
            sb.Append(UName);
            try
            {                
                CrypHelper.EncryptTextToFile(sb.ToString(), FileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Needs at least three '^' fields and a successful serial check, otherwise returns an
        /// empty string. Unlike GetTrailInfo, this method does not catch exceptions from reading
        /// the file.
        /// </summary>
        public static string GetActivetedUName()
        {
            string schinfo = CrypHelper.DecryptTextFromFile(FileName);
            if (schinfo.Split(new char[] { '^' }).Length > 2)
            {
                string code = schinfo.Split(new char[] { '^' })[1];
                string uname = schinfo.Split(new char[] { '^' })[2];
                if (Encrypt.DeCode(code, uname) == uname)
                {
                    return uname;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same check as GetActivetedUName but returns the whole decrypted record.
        /// </summary>
        public static string GetActivetedInfo()
        {
            string schinfo = CrypHelper.DecryptTextFromFile(FileName);
            if (schinfo.Split(new char[] { '^' }).Length > 2)
            {
                string code = schinfo.Split(new char[] { '^' })[1];
                string uname = schinfo.Split(new char[] { '^' })[2];
                if (Encrypt.DeCode(code, uname) == uname)
                {
                    return schinfo;
                }
            }
            return string.Empty;
        }
    }
}
