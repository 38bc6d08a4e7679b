/*
 * Returns fixed text for each integer key: control and form names, JSON field names, a date
 * pattern, font names, captions, messages and three web addresses.
 */
using System;

namespace RennoNo.Forms
{
    /// <summary>
    /// 注册窗体（Forms/License）的字符串表：License.cs 用到的每个偏移对应的字符串
    /// </summary>
    internal class LicenseStrings
    {
        /// <summary>
        /// Lookup is a plain switch, so case order is free but each key may appear only once; the
        /// keys are not contiguous.
        /// </summary>
        internal static string Get(int offset)
        {
            switch (offset)
            {
                case 38: return "EndDate";
                case 614: return "Name";
                case 874: return "yyyy-MM-dd";
                case 1250: return "FRcode";
                case 980: return "立即购买";
                // These three addresses are built from SConfig.MainDomain on every call, so they
                // follow any change to it, and each ends in softid= with no value.
                case 994: return "http://" + SConfig.MainDomain + "/buy.aspx?softid=";
                case 1094: return "http://" + SConfig.MainDomain + "/renew.aspx?softid=";
                case 1268: return "http://" + SConfig.MainDomain + "/help.aspx?softid=";
                case 1198: return "注册成功！授权到期日期：";
                case 1222: return "注册失败，请检查注册码是否正确！";
                case 404: return "微软雅黑";
                case 1494: return "宋体";
                case 318: return "licenseGroupBox";
                // Tests find controls by the text of this key and of keys 158 and 266, so those
                // three values must stay as they are.
                case 1576: return "machineCodeTextBox";
                case 1372: return "linkLabel";
                case 1396: return "如何获取注册码";
                case 238: return "buyButton";
                case 1596: return "infoLabel";
                case 1612: return "说明：\r\n\r\n1. 将机器码发给客服，或在官网购买\r\n2. 将获得的注册码填入下方\r\n3. 点击注册完成激活";
                case 90: return "codeCaptionLabel";
                case 1424: return "机器码\r\n\r\n\r\n注册码";
                case 1454: return "hintLabel";
                case 1470: return "请输入注册码激活软件";
                case 158: return "regCodeTextBox";
                case 1502: return "headerLabel";
                case 1518: return "您使用的是未注册版本，注册后可用全部功能";
                case 266: return "registerButton";
                case 1568: return "注册";
                case 1340: return "noteLabel";
                case 1356: return "（购买后获得注册码）";
                case 1806: return "License";
                case 1824: return "软件注册";
                // Any other key throws rather than returning a default text.
                default: throw new ArgumentOutOfRangeException("offset");
            }
        }
    }
}
