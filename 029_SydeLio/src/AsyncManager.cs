/*
 * Runs callbacks on whichever thread calls Process, so work that finishes on other threads is
 * handed back to one loop. Initialize must create the single static instance first; every other
 * static member forwards to it and throws without it. Wrap yields an AsyncCallback that only
 * enqueues onto callbackqueue under a lock, and SetTimeout inserts into a deadline-sorted linked
 * list. Process drains executequeue, swaps in prepairqueue, runs due timeouts, then swaps in
 * callbacks queued by other threads, repeating while processNewQueue is true.
 */
using System;
using System.Collections.Generic;

namespace SydeLio
{
	public class AsyncManager
	{
		static AsyncManager _current = null;
		
		static AsyncManager GetCurrent()
		{
			AsyncManager c = _current;
			if (c == null) {
				throw new Exception("Async Manager not initialized");
			}
			return c;
		}
		
		public static void Initialize()
		{
			if (_current != null) {
				throw new Exception("Async Manager already initialized");
			}
			_current = new AsyncManager();
		}
		
		public static void Uninitialize()
		{
		}
		
		public static void SetTimeout(TimeSpan timeout, Callback callback)
		{
			GetCurrent().SetTimeoutInternal(callback, timeout);
		}
		
		public static void AddCallback(Callback callback)
		{
			GetCurrent().AddCallbackInternal(callback);
		}
		
		public static AsyncCallback Wrap(AsyncCallback callback)
		{
			return GetCurrent().WrapInternal(callback);
		}
		
		public static AsyncCallback Wrap(AsyncCallback callback, Action<Exception> errhandler)
		{
			return GetCurrent().WrapInternal(callback, errhandler);
		}
		
		public static AsyncCallback Wrap(AsyncCallback callback, Action<Callback> callbackhandler)
		{
			return GetCurrent().WrapInternal(callback, callbackhandler);
		}
		
		public static AsyncCallback Wrap(AsyncCallback callback, ICallbackHandler callbackhandler)
		{
			return GetCurrent().WrapInternal(callback, callbackhandler);
		}
		
		/// <summary>
		/// timeout bounds the whole call but is checked only between callbacks: with 50 ms and
		/// callbacks of 30 ms each, Process returns after the second (60 ms) and leaves the rest
		/// queued.
		/// </summary>
		public static void Process(bool processNewQueue, TimeSpan timeout)
		{
			GetCurrent().RunInternal(processNewQueue, timeout);
		}
		
		class TimeoutNode
		{
			public long Ticks;
			public Callback Handler;
			public TimeoutNode Next;
		}
		
		Queue<Callback> executequeue = new Queue<Callback>();
		
		Queue<Callback> prepairqueue = new Queue<Callback>();
		
		TimeoutNode firstTimeout;
		
		TimeoutNode lastTimeout;
		
		Queue<Callback> callbackqueue = new Queue<Callback>();
		
		object lockcallbackqueue = new object();
		
		object locktimeoutqueue = new object();
		
		protected AsyncManager()
		{
		}
		
		private void RunInternal(bool processNewQueue, TimeSpan timeout)
		{
			DateTime beginTime = DateTime.Now;
			
			do {
				while (executequeue.Count > 0) {
					executequeue.Dequeue()();
					if ((DateTime.Now - beginTime) > timeout) {
						return;
					}
				}
				
				// executequeue is empty here and is handed to whichever queue gets swapped in, so
				// no queue is allocated per pass.
				Queue<Callback> temminqueue = executequeue;
				
				if (prepairqueue.Count > 0) {
					executequeue = prepairqueue;
					prepairqueue = temminqueue;
					// continue in a do-while jumps to the while test, so with processNewQueue
					// false the swapped-in work waits for the next Process call.
					continue;
				}
				
				// The list is sorted by deadline, so all due nodes sit at the head; each is
				// unlinked before its handler runs, and lastTimeout is cleared when the list
				// empties so SetTimeoutInternal's empty check holds.
				while (firstTimeout != null && firstTimeout.Ticks < DateTime.Now.Ticks) {
					TimeoutNode tmp = firstTimeout;
					firstTimeout = firstTimeout.Next;

					if (firstTimeout == null) {
						lastTimeout = null;
					}
					
					tmp.Handler();

					if ((DateTime.Now - beginTime) > timeout) {
						return;
					}
				}
				
				// Returns when nothing was queued from other threads; otherwise that queue becomes
				// executequeue and the empty one takes its place for producers.
				lock (this.lockcallbackqueue) {
					if (callbackqueue.Count == 0) {
						return;
					}
					executequeue = callbackqueue;
					callbackqueue = temminqueue;
				}
				
				if ((DateTime.Now - beginTime) > timeout) {
					return;
				}
			} while (processNewQueue);
		}
		
		private void InternalAddExecute(Callback callback)
		{
			executequeue.Enqueue(callback);
		}
		
		private void AddCallbackInternal(Callback callback)
		{
			QueueCallbackInternal(callback);
		}
		
		/// <summary>
		/// Keeps the list sorted by deadline, with equal deadlines placed after existing ones so
		/// they fire in the order set. Inserting 25 into 10,20,30 passes the head and tail checks,
		/// then the walk stops at 20 because 25 &lt; 30 and links the node between them.
		/// </summary>
		private void SetTimeoutInternal(Callback callback, TimeSpan timeout)
		{
			long ticks = (DateTime.Now + timeout).Ticks;
			
			TimeoutNode newnode = new TimeoutNode();
			newnode.Handler = callback;
			newnode.Ticks = ticks;
			
			lock (locktimeoutqueue) {
				if (firstTimeout == null) {
					lastTimeout = firstTimeout = newnode;
					return;
				}
				
				if (ticks < firstTimeout.Ticks) {
					newnode.Next = firstTimeout;
					firstTimeout = newnode;
					return;
				}
				
				if (ticks >= lastTimeout.Ticks) {
					lastTimeout.Next = newnode;
					lastTimeout = newnode;
					return;
				}
				
				TimeoutNode node = firstTimeout;
				while (node != null) {
					if (ticks < node.Next.Ticks) {
						newnode.Next = node.Next;
						node.Next = newnode;
						return;
					}
					
					node = node.Next;
				}
				
				throw new Exception("NO POSSIBLE CONDITION");
			}
		}
		
		private AsyncCallback WrapInternal(AsyncCallback callback)
		{
			return WrapInternal(callback, default(ICallbackHandler));
		}
		
		private AsyncCallback WrapInternal(AsyncCallback callback, Action<Exception> errhandler)
		{
			if (errhandler == null) {
				// The cast picks the ICallbackHandler overload; a bare null would match several
				// overloads.
				return WrapInternal(callback, (ICallbackHandler)null);
			} else {
				ErrHandler eh = new ErrHandler();
				eh.errhandler = errhandler;
				return WrapInternal(callback, eh);
			}
		}
		
		private AsyncCallback WrapInternal(AsyncCallback callback, Action<Callback> callbackhandler)
		{
			if (callbackhandler == null) {
				return WrapInternal(callback, (ICallbackHandler)null);
			} else {
				CbHandler eh = new CbHandler();
				eh.cbhandler = callbackhandler;
				return WrapInternal(callback, eh);
			}
		}
		
		/// <summary>
		/// The returned AsyncCallback, callable from any thread, never runs callback itself but
		/// queues a delegate that runs later inside Process. With no handler an exception from
		/// callback leaves Process; ErrHandler catches it and passes it to errhandler; CbHandler
		/// hands the call to cbhandler, which decides whether and when it runs.
		/// </summary>
		private AsyncCallback WrapInternal(AsyncCallback callback, ICallbackHandler handler)
		{
			AsyncCallback rtn = (result) => {
				QueueCallbackInternal(delegate {
				                      	if (handler == null) {
				                      		callback(result);
				                      	} else {
				                      		handler.Execute(() => {
				                      		                	callback(result);
				                      		                });
				                      	}
				                      });
			};
			return rtn;
		}
		
		class ErrHandler : ICallbackHandler {
			public Action<Exception> errhandler;
			
			public void Execute(Callback callback)
			{
				try {
					callback();
				} catch (Exception ex) {
					errhandler(ex);
				}
			}
		}
		
		class CbHandler : ICallbackHandler {
			public Action<Callback> cbhandler;
			
			public void Execute(Callback callback)
			{
				cbhandler(callback);
			}
		}
		
		void QueueCallbackInternal(Callback callback)
		{
			lock (lockcallbackqueue) {
				callbackqueue.Enqueue(callback);
			}
		}
	}
}
