// Stand-in for the protection component (AdxAutoBCCLoader.AutoBCCThreadClass and its interface in
// ADXAutoBCCLoaderOUTLIB): this copy is never activated or registered and has no trial days left;
// activation and registration do nothing.
using System;

namespace ADXAutoBCCLoaderOUTLIB
{
    public interface AutoBCCThread
    {
        void Method1(string protKey, string keyPrefix);
        bool Method2(string productName, string helpFileName, string hostName);
        void Method3();
        void Method4();
        object Method5(string addr);
        bool Property3 { get; }
        bool Property4 { get; }
        string Property5 { get; }
        string Property6 { get; }
        int Property7 { get; }
    }
}

namespace AdxAutoBCCLoader
{
    public class AutoBCCThreadClass : ADXAutoBCCLoaderOUTLIB.AutoBCCThread
    {
        // Takes the product key and prefix; no key opens anything here.
        public void Method1(string protKey, string keyPrefix)
        {
        }

        // Activation: always fails.
        public bool Method2(string productName, string helpFileName, string hostName)
        {
            return false;
        }

        // Cleanup.
        public void Method3()
        {
        }

        // Removes the registration; there is none.
        public void Method4()
        {
        }

        // Licence file check: never valid.
        public object Method5(string addr)
        {
            return false;
        }

        // Registered.
        public bool Property3
        {
            get { return false; }
        }

        // Activated.
        public bool Property4
        {
            get { return false; }
        }

        // Registered user name.
        public string Property5
        {
            get { return string.Empty; }
        }

        // Registration key.
        public string Property6
        {
            get { return string.Empty; }
        }

        // Trial days left.
        public int Property7
        {
            get { return 0; }
        }
    }
}
