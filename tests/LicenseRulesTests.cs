/*
 * Feeds licence answers straight into the shared static JSON objects and records what each gate
 * returns and which delegate it runs. Parallel runs are turned off for the assembly so that tests
 * sharing these statics cannot interleave.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RennoNo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennoNo.Tests
{
    public class LicenseRulesTests
    {
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");
        private static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

        /// <summary>
        /// Runs every gate on one licence answer; returns each gate's result and which delegates ran.
        /// </summary>
        private static List<string> RunGates(JObject answer)
        {
            LicenseCooperaUser.JsonObj = answer;
            // The server date is today, so an end date of Yesterday lies in the past.
            SysInfo.JsonObj = JObject.Parse("{\"Date\":\"" + Today + "\"}");
            var ran = new List<string>();
            // Each result is added only after its call returns, so a delegate's entry comes before
            // it. This overload takes no refusal delegate: on refusal it adds nothing, which is
            // why the list starts with 103:0 and not no.
            ran.Add("103:" + SoftLicense.LicenseExecute103(() => ran.Add("ok")));
            ran.Add("103:" + SoftLicense.LicenseExecute103(() => ran.Add("ok"), () => ran.Add("no")));
            ran.Add("104:" + SoftLicense.LicenseExecute104(() => ran.Add("ok"), () => ran.Add("no")));
            ran.Add("state:" + AppStatic.LicenseState);
            return ran;
        }

        [Fact]
        public void GatesRefuseWithoutAValidLicence()
        {
            // A missing answer and an empty Name both give 0.
            Assert.Equal(new[] { "103:0", "no", "103:0", "no", "104:0", "state:0" }, RunGates(null));
            Assert.Equal(new[] { "103:0", "no", "103:0", "no", "104:0", "state:0" },
                RunGates(JObject.Parse("{\"Name\":\"\",\"EndDate\":\"" + Today + "\"}")));
            // A non-empty Name whose end date has passed gives -1, and LicenseState keeps that
            // value.
            Assert.Equal(new[] { "103:-1", "no", "103:-1", "no", "104:-1", "state:-1" },
                RunGates(JObject.Parse("{\"Name\":\"105\",\"EndDate\":\"" + Yesterday + "\"}")));
        }

        [Fact]
        public void NumberLimitRunsOkWithinTheLimitAndNoOverIt()
        {
            var ran = new List<string>();
            // With the first argument 3, a second of 3 still runs ok and 4 runs no, so equal to
            // the limit passes.
            SoftLicense.LicenseNumberLimit(3, 3, () => ran.Add("ok"), () => ran.Add("no"));
            SoftLicense.LicenseNumberLimit(3, 4, () => ran.Add("ok"), () => ran.Add("no"));
            Assert.Equal(new[] { "ok", "no" }, ran);
        }
    }
}
