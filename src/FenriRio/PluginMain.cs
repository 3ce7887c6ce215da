/*
 * Implements the LabTech IPlugin contract with fixed answers: Name, About and Author return
 * constant strings, Version returns 1, and the compatibility, license, install and remove checks
 * all return true without using the host they receive.
 */
using System;
using LabTech.Interfaces;
using System.Windows.Forms;

using System.Web.SessionState;

using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.Web;

namespace FenriRio
{
    class PluginMain : IPlugin
    {
        #region IPlugin Members

        /// <summary>
        /// Backing fields for Filename and hMD5; nothing in this class computes or checks them, so
        /// they stay null until something assigns them.
        /// </summary>
        private string mMD5;
        private string mFilename;


        public string Name
        {

            get { return "Tallanor TalroNo Plugin"; }

        }

        public string About
        {

            get { return "Tallanor TalroNo Plugin"; }

        }

        public string Author
        {

            get { return "Tallanor, Inc"; }

        }

        public int Version
        {

            get { return 1; }

        }

        public bool IsCompatible(IControlCenter Objhost)
        {

            return true;



        }

        public bool IsLicensed()
        {

            return true;



        }

        /// <summary>
        /// Returns the same true as the parameterless overload, so callers get one answer with or
        /// without a host.
        /// </summary>
        public bool IsLicensed(IControlCenter Objhost)
        {
            return true;


        }

        public bool Remove(IControlCenter Objhost)
        {

            return true;
        }

        public bool Install(IControlCenter Objhost)
        {
            return true;

        }

        #endregion

        #region IPlugin Members


        public string Filename
        {

            get { return mFilename; }
            set { mFilename = value; }
        }



        public string hMD5
        {
            get { return mMD5; }
            set { mMD5 = value; }

        }
        #endregion





    }


}
