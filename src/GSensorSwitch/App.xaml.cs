/*
 * Builds the phone application shell. The constructor hooks the global exception handler, loads
 * the XAML, then creates the root frame, and under a debugger turns on the frame-rate counter and
 * disables idle detection. The frame is created early but only becomes RootVisual after its first
 * Navigated event, so the splash screen stays up until the first page has loaded. That one-shot
 * handler then detaches itself. The lifecycle handlers are empty, and navigation failures and
 * unhandled exceptions only break into an attached debugger.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Diagnostics;

namespace GSensorSwitch
{
    public partial class App : Application
    {
        /// <summary>
        /// 透過 phone 根目錄存取的 framework。
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 建構函式
        /// </summary>
        public App()
        {
            // 全域處理未處理之例外狀況。
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            // Runs after InitializeComponent, so the frame is built once the application's XAML
            // has been loaded.
            InitializePhoneApplication();

            // 在偵錯時顯示圖形分析資訊。
            if (Debugger.IsAttached)
            {
                // 顯示目前的框架計數器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 藉由將 UserIdleDetectionMode 設定為 Disabled 來停用非使用中偵測。
                // 小心： 不要在正式版中使用此設定。
                Microsoft.Phone.Shell.PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }
        #region Phone application initialization

        // 避免重複初始化
        private bool phoneApplicationInitialized = false;

        // 請勿在此方法中新增任何其他程式碼
        private void InitializePhoneApplication()
        {
            // The flag turns a second call into a no-op, so the frame is not recreated and its
            // handlers are not attached twice.
            if (phoneApplicationInitialized)
                return;

            // 建立框架但先不要將它設定為 RootVisual; 使啟動螢幕維持作用中狀態.
            RootFrame = new PhoneApplicationFrame();
            // Takes the frame's language from the current culture's name, so XAML under the frame
            // formats values for that culture rather than the default.
            RootFrame.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
            // Until this fires, RootVisual is unset and the splash screen remains visible.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 處理瀏覽錯誤
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 確保我們不會再次初始化
            phoneApplicationInitialized = true;
        }

        // 請勿在此方法中新增任何其他程式碼
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 設定根項目
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 移除此處理常式, 因為它不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion

        // 應用程式啟動時 (例如: 从 [開始] 功能表啟動) 會發生程式碼
        // 這個程式碼將不會在應用程式重新啟用時執行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 應用程式從背景啟動時發生的程式碼
        // 這個程式碼將不會在應用程式首次啟動時執行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 應用程式停用時發生程式碼 (手機進入 [待命] 狀態)
        // 這個程式碼將不會在應用程式關閉時執行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 應用程式關閉時發生的程式碼 (例如，如果使用者按電話的 [向後] 按鈕)
        // 在應用程式停用時，將不會呼叫此程式碼
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 程式碼無法導覽至某網頁時執行
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // With no debugger attached, a failed navigation is neither reported nor handled here.
            if (Debugger.IsAttached)
            {
                // 如果導覽失敗，請中斷偵錯工具
                Debugger.Break();
            }
        }

        // 未處理之執行時間錯誤的程式碼
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so the exception stays unhandled. This includes the
            // ExitException thrown by MainPage's fast-switch path.
            if (Debugger.IsAttached)
            {
                // 發生未處理之例外狀況; 中斷至偵錯工具中
                Debugger.Break();
            }
        }
    }
}
