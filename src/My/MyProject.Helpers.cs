/*
 * Static properties hand out per-thread instances of the application, user, computer and
 * web-services objects. Each getter delegates to a ThreadSafeObjectProvider, which builds its
 * object with the parameterless constructor the first time a thread asks and returns that same
 * object on later reads from that thread. The provider's backing field is thread-static, so
 * different threads get separate instances and no locking is needed. Root reaches the registry
 * through the Computer property.
 */
namespace GMStudio_Cleanup.My
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [Microsoft.VisualBasic.HideModuleName()]
    internal static class MyProject
    {
        /// <summary>
        /// The provider holds no instance data itself; the object lives in the thread-static field
        /// of ThreadSafeObjectProvider&lt;MyApplication&gt;.
        /// </summary>
        private static readonly ThreadSafeObjectProvider<MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<MyApplication>();

        /// <summary>
        /// Two reads on one thread return the same object, while a read from another thread creates
        /// a separate one.
        /// </summary>
        [System.ComponentModel.Design.HelpKeyword("My.Application")]
        internal static MyApplication Application
        {
            [DebuggerHidden()]
            get => m_AppObjectProvider.GetInstance;
        }

        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User>();

        [System.ComponentModel.Design.HelpKeyword("My.User")]
        internal static Microsoft.VisualBasic.ApplicationServices.User User
        {
            [DebuggerHidden()]
            get => m_UserObjectProvider.GetInstance;
        }

        private static readonly ThreadSafeObjectProvider<MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<MyComputer>();

        [System.ComponentModel.Design.HelpKeyword("My.Computer")]
        internal static MyComputer Computer
        {
            [DebuggerHidden()]
            get => m_ComputerObjectProvider.GetInstance;
        }

        private static readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();

        [System.ComponentModel.Design.HelpKeyword("My.WebServices")]
        internal static MyWebServices WebServices
        {
            [DebuggerHidden()]
            get => m_MyWebServicesObjectProvider.GetInstance;
        }

        /// <summary>
        /// The attribute names the create and dispose helpers below by string, so renaming those
        /// methods would leave it pointing at methods that do not exist.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices
        {
            /// <summary>
            /// GetObjectValue copies a boxed value type and passes other objects through, and
            /// object equality then compares references.
            /// </summary>
            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o) => base.Equals(RuntimeHelpers.GetObjectValue(o));

            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode() => base.GetHashCode();

            /// <summary>
            /// This hides Object.GetType with new, so it only applies where the static type is
            /// MyWebServices.
            /// </summary>
            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            internal new Type GetType() => typeof(MyWebServices);

            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString() => base.ToString();

            /// <summary>
            /// Returns the passed instance unless it is null, in which case a fresh T is built,
            /// giving lazy creation on first use.
            /// </summary>
            [DebuggerHidden()]
            private static T Create__Instance__<T>(T instance) where T : new() => instance is null ? new T() : instance;

            /// <summary>
            /// Only resets the caller's variable to its default; nothing is disposed on the old
            /// object.
            /// </summary>
            [DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance) => instance = default(T);

            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public MyWebServices()
            {
            }
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            internal T GetInstance
            {
                [DebuggerHidden()]
                get
                {
                    // No lock is needed because each thread sees only its own copy of the field.
                    if (m_ThreadStaticValue is null)
                    {
                        m_ThreadStaticValue = new T();
                    }

                    return m_ThreadStaticValue;
                }
            }

            /// <summary>
            /// The field has no initializer, so it starts out null on every thread and is filled by
            /// the first GetInstance read there.
            /// </summary>
            [ThreadStatic]
            private static T m_ThreadStaticValue;

            [DebuggerHidden()]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider()
            {
            }
        }
    }
}
