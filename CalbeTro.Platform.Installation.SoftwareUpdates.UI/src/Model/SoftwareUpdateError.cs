//SOFTWARE UPDATE ERROR - SoftwareUpdateError.cs
//
//An error reported by the software update model, and the exception that carries it.
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    // Import Statement(s)
    using System;

    [Serializable]
    public class SoftwareUpdateError
    {
        public uint ErrorCode { get; set; }

        public string ErrorDescription { get; set; }
    }

    [Serializable]
    public class SoftwareUpdateException : Exception
    {
        public SoftwareUpdateException()
        {
        }

        public SoftwareUpdateException(uint uiErrorCode, string strErrorDescription, Exception oInnerException)
            : base(strErrorDescription, oInnerException)
        {
            ErrorCode = uiErrorCode;
            ErrorDescription = strErrorDescription;
        }

        public uint ErrorCode { get; set; }

        public string ErrorDescription { get; set; }

        public override string Message
        {
            get { return ErrorDescription ?? base.Message; }
        }
    }
}
