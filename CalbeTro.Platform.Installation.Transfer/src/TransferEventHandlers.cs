/*
 * Defines the callback signatures for transfer completion, errors and progress, each taking the
 * sender and its own event-argument type.
 */
namespace CalbeTro.Platform.Installation.Transfer
{
    public delegate void TransferCompletedHandler(object oSender, TransferCompletedEventArgs oArgs);
    public delegate void TransferErrorHandler(object oSender, TransferErrorEventArgs oArgs);
    public delegate void TransferProgressHandler(object oSender, TransferProgressEventArgs oArgs);
}
