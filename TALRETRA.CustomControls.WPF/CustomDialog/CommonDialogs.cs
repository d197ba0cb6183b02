/*
 * Builds a CustomDialog captioned with the entry assembly's name and shows it over an owner
 * window. One helper reports an exception with its message, its inner message and any web response
 * URI. One asks a yes/no question that defaults to No, and one shows an information notice.
 */
using System;
using System.Windows;
using TALRETRA.CustomControls.WPF.CustomDialog;
using System.Net;
using System.Reflection;

namespace TALRETRA.CustomControls.WPF.CustomDialog
{
    public static class CommonDialogs
    {
        private const string NEWLINE = "\n";

        private static string AppName()
        {
            return Assembly.GetEntryAssembly().GetName().Name;
        }

        public static void GestioneErrore(Window owner, Exception ex)
        {
            // The inner message goes on its own line, so "Timeout" with inner "Socket closed"
            // becomes "Timeout\nSocket closed".
            var message = ex.Message + (ex.InnerException != null ? NEWLINE + ex.InnerException.Message : String.Empty);
            var webException = ex as WebException;
            var inner = ex.InnerException as WebException;
            // The outer exception's response URI takes priority; the inner one is used only when
            // the outer has no response.
            if (webException != null && webException.Response != null) message += NEWLINE + NEWLINE + webException.Response.ResponseUri.AbsoluteUri;
            else if (inner != null && inner.Response != null) message += NEWLINE + NEWLINE + inner.Response.ResponseUri.AbsoluteUri;
            var dialog = new CustomDialog(AppName(), Properties.Resources.ExceptionDetails, message, MessageBoxButton.OK, MessageBoxResult.OK, MessageBoxImage.Warning)
            {
                AdditionalDetailsText = $"{ex.Message}{NEWLINE}{ex.StackTrace}",
                FooterIcon = MessageBoxImage.Error,
                FooterText = String.Format(Properties.Resources.ApplicationException, AppName())
            };
            dialog.Show(owner);

        }

        public static MessageBoxResult Conferma(Window owner, String messaggio, String titolo)
        {
            // No is the default answer, so confirming needs an explicit Yes.
            var dialog = new CustomDialog(AppName(), titolo, messaggio, MessageBoxButton.YesNo, MessageBoxResult.No, MessageBoxImage.Question);
            return dialog.Show(owner);
        }

        public static void Alert(Window owner, String messaggio, String titolo)
        {
            var dialog = new CustomDialog(AppName(), titolo, messaggio, MessageBoxButton.OK, MessageBoxResult.OK, MessageBoxImage.Information);
            dialog.Show(owner);
        }
    }
}
