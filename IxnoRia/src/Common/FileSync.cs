/*
 * Copies a finished video from SAVE_PATH to SYNC_PATH. This happens either through FileQueue's
 * single worker thread (ProcessFile) or directly through the static Copy, which Compressor calls
 * after each mp4. Copy writes to a .part file and renames it when done, so the final name appears
 * in the sync folder only once the copy is complete. A missing source or an unreachable sync
 * folder is logged and gives false.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using IxnoRia.GlobalValues;

namespace IxnoRia.Common
{
    /// <summary>
    /// 녹화가 끝난 동영상 {SAVE_PATH}\{파일이름} 을 싱크 폴더 (GlobalValue.Recording.SYNC_PATH) 로 복사한다.
    /// 작업 스레드 하나가 Add 된 순서대로 복사한다.
    /// </summary>
    public class FileSync : FileQueue
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void StartFileSyncEvent();
        public delegate void FinishFileSyncEvent();
        public event StartFileSyncEvent startFileSyncEvent;
        public event FinishFileSyncEvent finishFileSyncEvent;

        public FileSync()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
        }

        /// <summary>
        /// The bool result is dropped; an IO exception goes to FileQueue.Work, which logs it and
        /// moves on to the next file.
        /// </summary>
        protected override void ProcessFile(string fileName)
        {
            Copy(fileName);
        }

        protected override void OnStart()
        {
            startFileSyncEvent?.Invoke();
        }

        protected override void OnFinish()
        {
            finishFileSyncEvent?.Invoke();
        }

        /// <summary>
        /// 같은 이름의 파일은 덮어쓴다. 복사중에는 "{파일이름}.part" 로 두었다가 다 되면 이름을 바꾼다.
        /// </summary>
        internal static bool Copy(string fileName)
        {
            string source = LocalPath(Path.Combine(GlobalValue.Recording.SAVE_PATH, fileName));
            if (!File.Exists(source))
            {
                log.Error(string.Format("싱크할 파일이 없습니다 : {0}", source));
                return false;
            }

            // An empty or unreachable sync folder gives a logged false instead of an exception
            // from File.Copy.
            if (string.IsNullOrEmpty(GlobalValue.Recording.SYNC_PATH) || !Directory.Exists(LocalPath(GlobalValue.Recording.SYNC_PATH)))
            {
                log.Error(string.Format("싱크 폴더에 접속할 수 없습니다 : {0}", GlobalValue.Recording.SYNC_PATH));
                return false;
            }

            string target = Path.Combine(LocalPath(GlobalValue.Recording.SYNC_PATH), fileName);

            string part = target + ".part";
            // The true argument overwrites any .part file already there.
            File.Copy(source, part, true);
            if (File.Exists(target))
            {
                // File.Move will not overwrite, so an older file with the same name is removed
                // first, and for a moment neither name exists.
                File.Delete(target);
            }
            File.Move(part, target);

            log.Info(string.Format("동영상 싱크 : {0} -> {1}", source, target));
            return true;
        }
    }
}
