using System;
using Domain.BL.Charge;
using Domain.BL.Error;
using Domain.Config.Message;
using Xf.Controls.UserDialogs;

namespace Xf.Page.Contents
{
    partial class ChargeViewModel
    {
        /// <summary>
        /// A purchase left unreflected is reflected after telling the user, who may then open its
        /// result page.
        /// </summary>
        async void OnRestart(object sender, ChargeReceiveResponseEventArgs e)
        {
            try
            {
                await DisplayConfirmRestartAlert(e.ChargeReflector);
                var reflection = await e.ChargeReflector.ReflectAsync();
                if (await UserDialog.ConfirmAsync<RestartChargeCompletedAndConfirmNavigateResultPageMessage>())
                {
                    OnLoadUrl(this, reflection.CallbackUrl);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                await UserDialog.AlertAsync(new ChargeErrorMessage());
            }
        }
    }
}
