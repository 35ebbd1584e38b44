/*
 * Provides static stream helpers. ReadFully calls Read repeatedly until the requested span is
 * filled, and throws if the stream ends first. The Copy overloads move data from source to
 * destination through a caller-supplied buffer until Read returns 0, then flush the destination.
 * The progress overload reports to a ProgressHandler before copying, at time intervals during the
 * copy, and once more at the end, and the handler can stop the copy. The private constructor
 * prevents instances from being created.
 */
using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.Core
{
    /// <summary>
    /// Helpers for reading and copying streams
    /// </summary>
    public sealed class StreamUtils
    {
        public static void ReadFully(Stream stream, byte[] buffer)
        {
            // This overload fills the whole buffer from index 0.
            ReadFully(stream, buffer, 0, buffer.Length);
        } /// ReadFully

        public static void ReadFully(Stream stream, byte[] buffer, int offset, int count)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // An offset equal to buffer.Length is allowed, but then count must be 0.
            if ((offset < 0) || (offset > buffer.Length))
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            // For example, with a buffer of length 10 and offset 4, count may be at most 6.
            if ((count < 0) || (offset + count > buffer.Length))
            {
                throw new ArgumentOutOfRangeException("count");
            }

            // Stream.Read can return fewer bytes than requested, so the loop continues. A return
            // of 0 means the stream ended before count bytes arrived.
            while (count > 0)
            {
                int bytesRead = stream.Read(buffer, offset, count);
                if (bytesRead <= 0)
                {
                    throw new EndOfStreamException();
                }
                offset += bytesRead;
                count -= bytesRead;
            }
        } /// ReadFully

        public static void Copy(Stream source, Stream destination, byte[] buffer)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Buffers shorter than 128 bytes are rejected.
            if (buffer.Length < 128)
            {
                throw new ArgumentException("Buffer is too small", "buffer");
            }

            bool copying = true;

            while (copying)
            {
                int bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0)
                {
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    // The destination is flushed only once the source is exhausted.
                    destination.Flush();
                    copying = false;
                }
            }
        } /// Copy

        public static void Copy(Stream source, Stream destination, byte[] buffer, ProgressHandler progressHandler, TimeSpan updateInterval, object sender, string name)
        {
            // Passing -1 means there is no fixed target, so the target is worked out from the
            // source.
            Copy(source, destination, buffer, progressHandler, updateInterval, sender, name, -1);
        } /// Copy

        public static void Copy(Stream source, Stream destination, byte[] buffer, ProgressHandler progressHandler, TimeSpan updateInterval, object sender, string name, long fixedTarget)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (buffer.Length < 128)
            {
                throw new ArgumentException("Buffer is too small", "buffer");
            }

            if (progressHandler == null)
            {
                throw new ArgumentNullException("progressHandler");
            }

            bool copying = true;

            DateTime marker = DateTime.Now;
            long processed = 0;
            long target = 0;

            // The target is fixedTarget when that is 0 or more. Otherwise it is the bytes
            // remaining in a seekable source, and it stays 0 when the size cannot be known.
            if (fixedTarget >= 0)
            {
                target = fixedTarget;
            }
            else if (source.CanSeek)
            {
                target = source.Length - source.Position;
            }

            /// Initial progress notification
            ProgressEventArgs args = new ProgressEventArgs(name, processed, target);
            // The handler is called once before any read, with processed at 0.
            progressHandler(sender, args);

            // progressFired records whether the latest processed total has already been reported
            // to the handler.
            bool progressFired = true;

            while (copying)
            {
                int bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0)
                {
                    processed += bytesRead;
                    progressFired = false;
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    destination.Flush();
                    copying = false;
                }

                // The interval check also runs on the pass that hits the end of the source. If the
                // handler returns ContinueRunning false, the copy stops before the source is
                // exhausted and the destination is not flushed here.
                if (DateTime.Now - marker > updateInterval)
                {
                    progressFired = true;
                    marker = DateTime.Now;
                    args = new ProgressEventArgs(name, processed, target);
                    progressHandler(sender, args);

                    copying = args.ContinueRunning;
                }
            }

            // A final report is sent only when bytes were copied since the last one, so the
            // handler always sees the final total.
            if (!progressFired)
            {
                args = new ProgressEventArgs(name, processed, target);
                progressHandler(sender, args);
            }
        } /// Copy

        private StreamUtils()
        {
        } /// Cstr
    }
}
