namespace MyBackupRobo.My
{

    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    [Microsoft.VisualBasic.HideModuleName()]
    internal sealed class MyProject
    {

        private static readonly ThreadSafeObjectProvider<MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<MyComputer>();

        private static readonly ThreadSafeObjectProvider<MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<MyApplication>();

        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User>();

        private static ThreadSafeObjectProvider<MyForms> m_MyFormsObjectProvider = new ThreadSafeObjectProvider<MyForms>();

        private static readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();

        [System.ComponentModel.Design.HelpKeyword("My.Computer")]
        internal static MyComputer Computer
        {
            [System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_ComputerObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.Application")]
        internal static MyApplication Application
        {
            [System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_AppObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.User")]
        internal static Microsoft.VisualBasic.ApplicationServices.User User
        {
            [System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_UserObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.Forms")]
        internal static MyForms Forms
        {
            [System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_MyFormsObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.WebServices")]
        internal static MyWebServices WebServices
        {
            [System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        internal sealed class ThreadSafeObjectProvider<T>
             where T : new()
        {

            [System.ThreadStatic()]
            private static T m_ThreadStaticValue;

            internal T GetInstance
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    if ((m_ThreadStaticValue == null))
                    {
                        m_ThreadStaticValue = new T();
                    }
                    return m_ThreadStaticValue;
                }
            }

            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider()
                : base()
            {
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed class MyForms
        {

            [System.ThreadStatic()]
            private static System.Collections.Hashtable m_FormBeingCreated;

            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public MyForms()
                : base()
            {
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o)
            {
                return base.Equals(o);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            internal new System.Type GetType()
            {
                return typeof(MyForms);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString()
            {
                return base.ToString();
            }

            [System.Diagnostics.DebuggerHidden()]
            private static T Create__Instance__<T>(T Instance)
                where T : System.Windows.Forms.Form, new()
            {
                if (((Instance == null)
                            || Instance.IsDisposed))
                {
                    if ((m_FormBeingCreated != null))
                    {
                        if (m_FormBeingCreated.ContainsKey(typeof(T)))
                        {
                            throw new System.InvalidOperationException(Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_RecursiveFormCreate"));
                        }
                    }
                    else
                    {
                        m_FormBeingCreated = new System.Collections.Hashtable();
                    }
                    m_FormBeingCreated.Add(typeof(T), null);
                    try
                    {
                        return new T();
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                        when (ex.InnerException != null)
                    {
                        string BetterMessage = Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_SeeInnerException", ex.InnerException.Message);
                        throw new System.InvalidOperationException(BetterMessage, ex.InnerException);
                    }
                    finally
                    {
                        m_FormBeingCreated.Remove(typeof(T));
                    }
                }
                else
                {
                    return Instance;
                }
            }

            [System.Diagnostics.DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance)
                where T : System.Windows.Forms.Form
            {
                instance.Dispose();
                instance = null;
            }

            public Form1 Form1
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form1 = Create__Instance__(m_Form1);
                    return m_Form1;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form1))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form1);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form1 m_Form1;

            public Form3 Form3
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form3 = Create__Instance__(m_Form3);
                    return m_Form3;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form3))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form3);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form3 m_Form3;

            public Form4 Form4
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form4 = Create__Instance__(m_Form4);
                    return m_Form4;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form4))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form4);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form4 m_Form4;

            public Form5 Form5
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form5 = Create__Instance__(m_Form5);
                    return m_Form5;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form5))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form5);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form5 m_Form5;

            public Form6 Form6
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form6 = Create__Instance__(m_Form6);
                    return m_Form6;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form6))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form6);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form6 m_Form6;

            public Form9 Form9
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_Form9 = Create__Instance__(m_Form9);
                    return m_Form9;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_Form9))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_Form9);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public Form9 m_Form9;

            public frmAgreement frmAgreement
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmAgreement = Create__Instance__(m_frmAgreement);
                    return m_frmAgreement;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmAgreement))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmAgreement);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmAgreement m_frmAgreement;

            public frmBackupResult frmBackupResult
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmBackupResult = Create__Instance__(m_frmBackupResult);
                    return m_frmBackupResult;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmBackupResult))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmBackupResult);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmBackupResult m_frmBackupResult;

            public frmLicense frmLicense
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmLicense = Create__Instance__(m_frmLicense);
                    return m_frmLicense;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmLicense))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmLicense);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmLicense m_frmLicense;

            public frmMessage frmMessage
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmMessage = Create__Instance__(m_frmMessage);
                    return m_frmMessage;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmMessage))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmMessage);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmMessage m_frmMessage;

            public frmPwd frmPwd
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmPwd = Create__Instance__(m_frmPwd);
                    return m_frmPwd;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmPwd))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmPwd);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmPwd m_frmPwd;

            public frmSplash frmSplash
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmSplash = Create__Instance__(m_frmSplash);
                    return m_frmSplash;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmSplash))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmSplash);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmSplash m_frmSplash;

            public frmTrialExpired frmTrialExpired
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmTrialExpired = Create__Instance__(m_frmTrialExpired);
                    return m_frmTrialExpired;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmTrialExpired))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmTrialExpired);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmTrialExpired m_frmTrialExpired;

            public frmTrialStart frmTrialStart
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmTrialStart = Create__Instance__(m_frmTrialStart);
                    return m_frmTrialStart;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmTrialStart))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmTrialStart);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmTrialStart m_frmTrialStart;

            public frmUpdate frmUpdate
            {
                [System.Diagnostics.DebuggerHidden()]
                get
                {
                    m_frmUpdate = Create__Instance__(m_frmUpdate);
                    return m_frmUpdate;
                }
                [System.Diagnostics.DebuggerHidden()]
                set
                {
                    if ((value != m_frmUpdate))
                    {
                        if ((value != null))
                        {
                            throw new System.ArgumentException("Property can only be set to Nothing");
                        }
                        Dispose__Instance__(ref m_frmUpdate);
                    }
                }
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public frmUpdate m_frmUpdate;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices
        {

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public override bool Equals(object o)
            {
                return base.Equals(o);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            internal new System.Type GetType()
            {
                return typeof(MyWebServices);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public override string ToString()
            {
                return base.ToString();
            }

            [System.Diagnostics.DebuggerHidden()]
            private static T Create__Instance__<T>(T instance)
                where T : new()
            {
                if (instance == null)
                {
                    return new T();
                }
                else
                {
                    return instance;
                }
            }

            [System.Diagnostics.DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default(T);
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public MyWebServices()
                : base()
            {
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "18.8.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {

        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        private static bool addedHandler;

        private static object addedHandlerLockObject = new object();

        public MySettings()
        {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private static void AutoSaveSettings(object sender, global::System.EventArgs e)
        {
            if (MyProject.Application.SaveMySettingsOnExit)
            {
                MySettingsProperty.Settings.Save();
            }
        }

        public static MySettings Default
        {
            get
            {
                if (!addedHandler)
                {
                    lock (addedHandlerLockObject)
                    {
                        if (!addedHandler)
                        {
                            MyProject.Application.Shutdown += new Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler(AutoSaveSettings);
                            addedHandler = true;
                        }
                    }
                }
                return defaultInstance;
            }
        }
    }
}
