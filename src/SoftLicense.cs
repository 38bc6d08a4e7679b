/*
 * Runs caller-supplied delegates depending on a license level and an expiry date read from shared
 * static JSON state. LicenseCooperaUser.JsonObj supplies "Name", parsed as an integer level, and
 * "EndDate", while SysInfo.JsonObj supplies "Date" as the current date. Both objects must be
 * populated before any license check is called. A check succeeds only when the date is before the
 * end date and the level meets the method's threshold. Otherwise it returns 0, -1 or 100, and the
 * two-delegate methods also run the failure delegate. LicenseNumberLimit uses no shared state and
 * only compares a usage count with a limit.
 */
using System;

namespace RennoNo
{
    public class SoftLicense
    {
        public delegate void EntrustExecute();
        /// <summary>
        /// 软件授权 执行独立模块验证
        /// </summary>
        /// <param name="Entrust">授权成功返回（委托值）</param>
        /// <returns>0 未授权 -1 授权超时 100 授权等级不足 其他为授权等级</returns>
        public static int LicenseExecute103(EntrustExecute Entrust)
        {
            // Return codes never collide: a successful level is at least 103, so it cannot be
            // confused with 0, -1 or 100.
            int ErrorNum = 0;
            // Only the object itself is checked for null, so "Name" is read directly. A
            // non-numeric "Name" later makes int.Parse throw a FormatException instead of
            // returning a code.
            if (LicenseCooperaUser.JsonObj != null && !string.IsNullOrEmpty(LicenseCooperaUser.JsonObj["Name"].ToString()))
            {
                DateTime SoftInfoDateTimeMe = DateTime.Parse(SysInfo.JsonObj["Date"].ToString());
                DateTime DateTimeMe = DateTime.Parse(LicenseCooperaUser.JsonObj["EndDate"].ToString());
                int LicenseNum = int.Parse(LicenseCooperaUser.JsonObj["Name"].ToString());
                // The comparison is strict and uses dates only, so the license is already treated
                // as expired on its end date itself, giving -1.
                if (SoftInfoDateTimeMe.Date < DateTimeMe.Date)
                {
                    // Level 105 runs Entrust and returns 105, while level 50 returns 100 and runs
                    // nothing.
                    if (LicenseNum >= 103)
                    {
                        // This overload calls Entrust without a null check, so callers must pass a
                        // delegate.
                        Entrust();
                        ErrorNum = LicenseNum;
                    }
                    else
                    {
                        ErrorNum = 100;
                    }
                }
                else
                {
                    ErrorNum = -1;
                }
            }
            else
            {
                ErrorNum = 0;
            }
            return ErrorNum;
        }

        /// <summary>
        /// 软件授权 这是嵌入函数 需要在项目后面写入
        /// </summary>
        /// <param name="OkEntrust">授权成功</param>
        /// <param name="NoEntrust">未授权或授权超时</param>
        /// <returns>0 未授权 -1 授权超时 100 授权等级不足 其他为授权等级</returns>
        public static int LicenseExecute103(EntrustExecute OkEntrust, EntrustExecute NoEntrust)
        {
            int ErrorNum = 0;
            if (LicenseCooperaUser.JsonObj != null && !string.IsNullOrEmpty(LicenseCooperaUser.JsonObj["Name"].ToString()))
            {
                DateTime SoftInfoDateTimeMe = DateTime.Parse(SysInfo.JsonObj["Date"].ToString());
                DateTime DateTimeMe = DateTime.Parse(LicenseCooperaUser.JsonObj["EndDate"].ToString());
                int LicenseNum = int.Parse(LicenseCooperaUser.JsonObj["Name"].ToString());
                if (SoftInfoDateTimeMe.Date < DateTimeMe.Date)
                {
                    if (LicenseNum >= 103)
                    {
                        // OkEntrust is optional here, but NoEntrust is called unguarded on every
                        // failure path below, so it must be non-null.
                        if (OkEntrust != null)
                        {
                            OkEntrust();
                        }
                        ErrorNum = LicenseNum;
                    }
                    else
                    {
                        NoEntrust();
                        ErrorNum = 100;
                    }
                }
                else
                {
                    NoEntrust();
                    ErrorNum = -1;
                }
            }
            else
            {
                NoEntrust();
                ErrorNum = 0;
            }
            return ErrorNum;
        }

        /// <summary>
        /// 软件授权 执行独立验证模块
        /// </summary>
        /// <param name="OkEntrust">授权成功</param>
        /// <param name="NoEntrust">未授权或授权超时</param>
        /// <returns>0 未授权 -1 授权超时 100 授权等级不足 其他为授权等级</returns>
        public static int LicenseExecute104(EntrustExecute OkEntrust, EntrustExecute NoEntrust)
        {

            int intError = 0;
            // Same outcomes as LicenseExecute103 with two delegates, but the null object and empty
            // "Name" cases are split into separate branches, and both return 0.
            if (LicenseCooperaUser.JsonObj != null)
            {
                if (!string.IsNullOrEmpty(LicenseCooperaUser.JsonObj["Name"].ToString()))
                {
                    DateTime SoftINfoDateTimeMe = DateTime.Parse(SysInfo.JsonObj["Date"].ToString());
                    DateTime DateTimeMe = DateTime.Parse(LicenseCooperaUser.JsonObj["EndDate"].ToString());
                    int LicenseNum = int.Parse(LicenseCooperaUser.JsonObj["Name"].ToString());
                    if (SoftINfoDateTimeMe.Date < DateTimeMe.Date)
                    {
                        // A level of 103 passes LicenseExecute103 but returns 100 here.
                        if (LicenseNum >= 104)
                        {
                            if (OkEntrust != null)
                            {
                                OkEntrust();
                            }
                            intError = LicenseNum;
                        }
                        else
                        {
                            NoEntrust();
                            intError = 100;
                        }
                    }
                    else
                    {
                        NoEntrust();
                        intError = -1;
                    }
                }
                else
                {
                    NoEntrust();
                    intError = 0;
                }
            }
            else
            {
                NoEntrust();
                intError = 0;
            }
            return intError;
        }

        /// <summary>
        /// 软件授权次数限制 这是嵌入函数 需要在项目后面写入
        /// </summary>
        /// <param name="Limit">限制次数</param>
        /// <param name="ThisNumber">当前次数</param>
        /// <param name="OkEntrust">授权方法 如果为空则不执行授权方法</param>
        /// <param name="NoEntrust">未授权方法 如果为空则不执行未授权方法</param>
        public static void LicenseNumberLimit(int Limit, int ThisNumber, EntrustExecute OkEntrust, EntrustExecute NoEntrust)
        {
            // The limit itself is still allowed: with Limit 3, ThisNumber 3 runs OkEntrust and
            // ThisNumber 4 runs NoEntrust. Both delegates may be null, and nothing is returned.
            if (ThisNumber <= Limit)
            {
                if (OkEntrust != null)
                {
                    OkEntrust();
                }
            }
            else
            {
                if (NoEntrust != null)
                {
                    NoEntrust();
                }
            }
        }
    }
}
