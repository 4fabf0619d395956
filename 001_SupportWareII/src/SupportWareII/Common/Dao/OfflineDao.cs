/*
 * ICommDao used when no device is connected. It always reports itself closed, and Close does
 * nothing. SendSync fails with a SupportWareErrorException carrying code E10056, so callers get a
 * normal application error when they try to send. Open, ReOpen, SendSyncMultiLine, SendAsync and
 * OnRecv throw NotImplementedException.
 */
using System;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Common.Dao
{
    public class OfflineDao : ICommDao
    {
        public string TypeText
        {
            get
            {
                return "Offline";
            }
        }

        public bool IsOpen
        {
            get
            {
                // Always false, so callers that check IsOpen before sending never treat this
                // instance as connected.
                return false;
            }
        }

        public void Open(SupportWareII.Common.Interface.ICommSetting oCommSetting)
        {
            throw new NotImplementedException();
        }

        public void ReOpen()
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            // Close is a no-op so shutdown code can call it on any ICommDao without special-casing
            // offline mode.
            return;
        }
        public string SendSync(AbstractCommand oCommand, Nullable<int> iTimeout = null)
        {
            // Send attempts surface as an application error with this code rather than a
            // communication exception.
            throw new SupportWareErrorException("E10056");
        }

        public string SendSyncMultiLine(AbstractCommand oCommand, Nullable<int> iTimeout = null)
        {
            throw new NotImplementedException();
        }

        public void SendAsync(AbstractCommand oCommand)
        {
            throw new NotImplementedException();
        }

        public System.EventHandler OnRecv
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public ICommDao Clone()
        {
            // Holds no state, so a clone is just a new instance.
            return new OfflineDao();
        }

        public string GetUniqueSettingId()
        {
            // A fixed id that matches TypeText; every OfflineDao gives the same id.
            return "Offline";
        }
    }
}
