using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;

namespace IxnoRia.Common
{
    /// <summary>
    /// 파일을 차례로 받아 작업 스레드 하나에서 처리하는 큐 (Camera.Compressor, FileSync).
    /// 스레드가 일을 시작할 때 OnStart, 큐가 비어 끝날 때 OnFinish 를 부른다. 큐를 만든 스레드에
    /// SynchronizationContext 가 있으면 (화면) 그 스레드에서 순서대로 부른다.
    /// </summary>
    public abstract class FileQueue
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Queue<string> queue = new Queue<string>();
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private bool threading = false;

        /// <summary>처리를 기다리는 파일 수 (처리중인 파일은 빼고)</summary>
        public int Count
        {
            get { lock (queue) return queue.Count; }
        }

        /// <summary>작업 스레드가 동작중이면 true</summary>
        public bool IsThreading
        {
            get { lock (queue) return threading; }
        }

        public void Add(string name)
        {
            lock (queue)
            {
                if (threading)
                {
                    queue.Enqueue(name);
                    return;
                }

                threading = true;
                Raise(OnStart);
            }

            // 포그라운드 스레드 : 프로그램이 닫혀도 처리중인 파일은 끝까지 처리한다.
            new Thread(() => Work(name)) { Name = GetType().Name }.Start();
        }

        private void Work(string name)
        {
            while (true)
            {
                try
                {
                    ProcessFile(name);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("{0} 처리 에러 ({1}) : {2}", GetType().Name, name, ex.Message));
                }

                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        threading = false;
                        Raise(OnFinish);
                        return;
                    }
                    name = queue.Dequeue();
                }
            }
        }

        protected abstract void ProcessFile(string name);
        protected abstract void OnStart();
        protected abstract void OnFinish();

        /// <summary>잠금 안에서 부른다 : Post 로 시작/끝 알림의 순서가 지켜진다.</summary>
        private void Raise(Action handler)
        {
            if (context != null)
                context.Post(state => handler(), null);
            else
                handler();
        }

        /// <summary>'\' 로 만든 경로 ({SAVE_PATH}\{파일}) 를 이 PC 의 경로로</summary>
        protected static string LocalPath(string path)
        {
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
