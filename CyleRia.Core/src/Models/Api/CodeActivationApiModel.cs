/*
 * Bindable activation code with its UTC expiry; each setter goes through SetProperty, which raises
 * PropertyChanged only when the new value differs from the stored one.
 */
using System;
using MvvmHelpers;

namespace CyleRia.Core.Models.Api
{
    public class CodeActivationApiModel : ObservableObject
    {
        private string _activationCode;
        public string ActivationCode
        {
            get { return _activationCode; }
            set { SetProperty(ref _activationCode, value); }
        }

        private DateTime _expiredDateTimeUTC;
        public DateTime ExpiredDateTimeUTC
        {
            get => _expiredDateTimeUTC;
            set => SetProperty(ref _expiredDateTimeUTC, value);
        }
    }
}
