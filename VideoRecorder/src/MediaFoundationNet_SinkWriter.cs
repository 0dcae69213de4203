/*
 * Encodes raw RGB32 frames into an H.264 video file through a Media Foundation sink writer.
 * Producers pass frames to EnqueueBytesFromProducer, which copies each one into a blocking queue.
 * A single background MTA thread started by Start does the rest: it starts Media Foundation,
 * creates and configures the sink writer, writes queued frames in arrival order, then finalizes
 * and shuts down. Stop closes the queue so that loop ends, then waits up to five seconds for the
 * thread. The sink writer is created, used and released only on that writer thread.
 */
using log4net;
using MediaFoundation;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace VideoRecorder
{
    public class MediaFoundationNet_SinkWriter : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One frame copy with its time and duration, passed unchanged to SetSampleTime and
        /// SetSampleDuration, which Media Foundation reads in 100-nanosecond units.
        /// </summary>
        private class QueuedSample
        {
            public byte[] Data;
            public long SampleTime;
            public long SampleDuration;
        }

        /// <summary>
        /// _fps and _den are the numerator and denominator of the frame rate ratio.
        /// </summary>
        int _width, _height, _fps, _den;
        int _bitrate;
        double FACTOR = 0.12;

        BlockingCollection<QueuedSample> _queueSample;

        Thread _writerThread;
        /// <summary>
        /// Gates EnqueueBytesFromProducer; it is set by Start and cleared by Stop or by a
        /// writer-thread error.
        /// </summary>
        public bool _running = false;

        public MediaFoundationNet_SinkWriter(string outputPath,  int width, int height, int fps, int den)
        {
            _outputPath = outputPath;
            _width = width;
            _height = height;
            _fps = fps;
            _den = den;

            // Uses only _fps, not _den. For example, 1920 x 1080 x 30 x 0.12 gives 7,464,960 bits
            // per second.
            _bitrate = (int)((width * height * fps) * FACTOR);
            log.Debug(string.Format("{0}X{1} [{2}/{3} FPS] * bitrate : {4}", _width, _height, _fps, _den, _bitrate));

            // No capacity is given, so the queue is unbounded and Add never blocks.
            _queueSample = new BlockingCollection<QueuedSample>(new ConcurrentQueue<QueuedSample>());
        }

        public void Dispose()
        {
            // Stop runs first so the writer thread has been told to finish and joined before the
            // queue is disposed.
            Stop();
            _queueSample?.Dispose();
        }

        public void Start()
        {
            // While a thread reference is held, a second Start does nothing.
            if (_writerThread != null)
            {
                return;
            }

            _running = true;
            _writerThread = new Thread(WriterThreadProcess)
            {
                IsBackground = true
            };
            // Sets the COM apartment for the Media Foundation objects created on this thread.
            _writerThread.SetApartmentState(ApartmentState.MTA);
            _writerThread.Start();
        }

        public void Stop()
        {
            _running = false;

            if (_queueSample != null && !_queueSample.IsAddingCompleted)
            {
                // Lets GetConsumingEnumerable finish once the frames already queued are drained.
                _queueSample.CompleteAdding();
            }

            if (_writerThread != null && _writerThread.IsAlive)
            {
                // Waits at most 5000 ms. Because the thread is a background thread, a slow
                // finalize cannot keep the process alive.
                _writerThread.Join(5000);
            }

            _writerThread = null;
        }

        public void EnqueueBytesFromProducer(byte[] data, long sampleTime, long sampleDuration)
        {
            if (!_running)
            {
                return;
            }
            // Copies the frame so the caller may reuse its buffer as soon as this returns.
            byte[] copy = new byte[data.Length];
            Buffer.BlockCopy(data, 0, copy, 0, data.Length);

            if (!_queueSample.IsCompleted)
            {
                _queueSample.Add(new QueuedSample { Data = copy, SampleTime = sampleTime, SampleDuration = sampleDuration });
            }
        }

        string _outputPath = "";

        private void WriterThreadProcess()
        {
            try
            {
                // Startup must come before the sink writer is created. It is paired with
                // MFShutdown in the finally block.
                MFError.ThrowExceptionForHR(MFExtern.MFStartup(0x20070, MFStartup.Lite));

                CreateSinkWriterOnThisThread();

                // Blocks until a frame arrives, and ends only after adding is completed and the
                // queue is empty.
                foreach (QueuedSample qs in _queueSample.GetConsumingEnumerable())
                {
                    if (qs != null)
                    {
                        WriteQueuedSample(qs);
                    }
                }

                if (_sinkWriter != null)
                {
                    try
                    {
                        // Completes the output file. This is reached only when the loop ended
                        // normally.
                        _sinkWriter.Finalize_();
                    }
                    catch (Exception ex)
                    {
                        log.Error("_sinkWriter.Finalize_ exception: " + ex);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("WriterThread exception: " + ex);
                // Frames are no longer queued once the writer thread has stopped on an error.
                _running = false;
            }
            finally
            {
                // Releases the COM writer on every path, before MFShutdown.
                if (_sinkWriter != null)
                {
                    Marshal.ReleaseComObject(_sinkWriter);
                    _sinkWriter = null;
                }
                try
                {
                    MFExtern.MFShutdown();
                }
                catch(Exception ex)
                {
                    log.Error("MFExtern.MFShutdown(): " + ex);
                }
            }
        }

        IMFSinkWriter _sinkWriter;
        int _streamIndex;

        private void CreateSinkWriterOnThisThread()
        {
            // Removes any earlier file so the writer starts a fresh one at the same path.
            if (File.Exists(_outputPath))
            {
                File.Delete(_outputPath);
            }

            MFError.ThrowExceptionForHR(MFExtern.MFCreateSinkWriterFromURL(_outputPath, null, null, out _sinkWriter));

            // The output type describes the encoded H.264 stream: bitrate, frame size, frame rate,
            // square pixels and progressive scan.
            IMFMediaType outType = null;
            MFError.ThrowExceptionForHR(MFExtern.MFCreateMediaType(out outType));
            MFError.ThrowExceptionForHR(outType.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Video));
            MFError.ThrowExceptionForHR(outType.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.H264));
            MFError.ThrowExceptionForHR(outType.SetUINT32(MFAttributesClsid.MF_MT_AVG_BITRATE, _bitrate));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeSize(outType, MFAttributesClsid.MF_MT_FRAME_SIZE, _width, _height));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeRatio(outType, MFAttributesClsid.MF_MT_FRAME_RATE, _fps, _den));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeRatio(outType, MFAttributesClsid.MF_MT_PIXEL_ASPECT_RATIO, 1, 1));
            MFError.ThrowExceptionForHR(outType.SetUINT32(MFAttributesClsid.MF_MT_INTERLACE_MODE, (int)MFVideoInterlaceMode.Progressive));

            // The stream index is needed later by SetInputMediaType and every WriteSample.
            MFError.ThrowExceptionForHR(_sinkWriter.AddStream(outType, out _streamIndex));

            // The input type describes frames as producers supply them: RGB32 at the same size and
            // rate. Each frame is 4 bytes per pixel, so 1920 x 1080 takes 8,294,400 bytes. The
            // writer converts from this type to the output type.
            IMFMediaType inType = null;
            MFError.ThrowExceptionForHR(MFExtern.MFCreateMediaType(out inType));
            MFError.ThrowExceptionForHR(inType.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Video));
            MFError.ThrowExceptionForHR(inType.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.RGB32));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeSize(inType, MFAttributesClsid.MF_MT_FRAME_SIZE, _width, _height));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeRatio(inType, MFAttributesClsid.MF_MT_FRAME_RATE, _fps, _den));
            MFError.ThrowExceptionForHR(MFExtern.MFSetAttributeRatio(inType, MFAttributesClsid.MF_MT_PIXEL_ASPECT_RATIO, 1, 1));
            MFError.ThrowExceptionForHR(inType.SetUINT32(MFAttributesClsid.MF_MT_INTERLACE_MODE, (int)MFVideoInterlaceMode.Progressive));

            MFError.ThrowExceptionForHR(_sinkWriter.SetInputMediaType(_streamIndex, inType, null));
            // Must follow the stream and input type setup and come before any WriteSample.
            MFError.ThrowExceptionForHR(_sinkWriter.BeginWriting());

            // Both media types are released once the writer has been configured.
            if (outType != null)
            {
                Marshal.ReleaseComObject(outType);
            }
            if (inType != null)
            {
                Marshal.ReleaseComObject(inType);
            }
            log.Debug(string.Format("SinkWriter created on thread {0}, streamIndex={1}",
                Thread.CurrentThread.ManagedThreadId, _streamIndex));
        }

        /// <summary>
        /// Wraps one frame's bytes in a memory buffer and sample and writes it. Any exception is
        /// logged for this frame only, so the consumer loop goes on to the next frame.
        /// </summary>
        private void WriteQueuedSample(QueuedSample qs)
        {
            IMFMediaBuffer mediaBuffer = null;
            IMFSample sample = null;
            try
            {
                MFExtern.MFCreateMemoryBuffer(qs.Data.Length, out mediaBuffer);
                // The buffer was created with exactly the frame's length, so the copy fills it.
                mediaBuffer.Lock(out IntPtr ptrBuffer, out int cbMax, out int cbCurrent);
                Marshal.Copy(qs.Data, 0, ptrBuffer, qs.Data.Length);
                mediaBuffer.Unlock();
                // Marks how many bytes in the buffer are valid; a new buffer starts with a current
                // length of zero.
                mediaBuffer.SetCurrentLength(qs.Data.Length);

                MFExtern.MFCreateSample(out sample);
                sample.AddBuffer(mediaBuffer);
                sample.SetSampleTime(qs.SampleTime);
                sample.SetSampleDuration(qs.SampleDuration);

                _sinkWriter.WriteSample(_streamIndex, sample);
            }
            catch (Exception ex)
            {
                log.Error("WriteQueuedSample exception: " + ex);
            }
            finally
            {
                // Releases both COM objects whether or not the write succeeded.
                if (mediaBuffer != null)
                {
                    Marshal.ReleaseComObject(mediaBuffer);
                }
                if (sample != null)
                {
                    Marshal.ReleaseComObject(sample);
                }
            }
        }
    }
}
