/*
 * Lets one thread block until another thread signals an acknowledgement for a given IP address.
 * Each address maps to one auto-reset event, which AwaitAckFrom creates on first use and
 * TriggerAckFor sets to release one waiter. Cleanup swaps in an empty map and disposes the old
 * events, and Dispose runs it once.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace InterfacesAndClasses2.Connection.UDP {
  public class UDP_AckFlowControl : IDisposable {
    private Dictionary<IPAddress, AutoResetEvent> waitHandles = new Dictionary<IPAddress, AutoResetEvent>();
    private readonly object syncObj = new object();
    private bool disposed = false;

    public bool AwaitAckFrom(IPAddress target, Int32 timeout) {
      if (target == null) {
        return false;
      }

      AutoResetEvent waitHandle;

      lock (this.syncObj) {
        if (!this.waitHandles.ContainsKey(target)) {
          waitHandle = new AutoResetEvent(false);
          this.waitHandles.Add(target, waitHandle);
        } else {
          waitHandle = this.waitHandles[target];
        }
      }

      // The wait happens outside the lock so that TriggerAckFor can take the lock and signal while
      // this thread blocks; it returns false when the timeout elapses first.
      return waitHandle.WaitOne(timeout);
    }

    public bool TriggerAckFor(IPAddress target) {
      if (target == null) {
        return false;
      }

      AutoResetEvent waitHandle;

      lock (this.syncObj) {
        this.waitHandles.TryGetValue(target, out waitHandle);
      }

      // No handle exists until AwaitAckFrom has run once for this address, so an earlier trigger
      // returns false; an event set with no waiter stays signalled, so the next wait returns true
      // at once.
      if (waitHandle != null) {
        waitHandle.Set();
        return true;
      }

      return false;
    }

    public void Cleanup() {
      Dictionary<IPAddress, AutoResetEvent> oldWaitHandles = this.waitHandles;

      lock (this.syncObj) {
        this.waitHandles = new Dictionary<IPAddress, AutoResetEvent>();
      }

      foreach (KeyValuePair<IPAddress, AutoResetEvent> kvp in oldWaitHandles) {
        kvp.Value.Dispose();
      }

      oldWaitHandles.Clear();
    }

    protected virtual void Dispose(Boolean disposing) {
      if (!this.disposed) {
        if (disposing) {
          Cleanup();
        }

        this.disposed = true;
      }
    }

    public void Dispose() {
      Dispose(true);
    }
  }
}
