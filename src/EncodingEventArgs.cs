/*
 * Carries the list index of an event that has just been replaced, for encoding notifications. An
 * index of -1 is rejected with a NullReferenceException.
 */
using System;


namespace soldier
{
    public class EncodingEventArgs : EventArgs
    {
        private int _indexCurrentEvent;
        public EncodingEventArgs( int pIndex )
            : base()
        {
            if( pIndex == -1 ) throw new NullReferenceException();
            _indexCurrentEvent = pIndex;
        }

        public int IndexCurrentEvent
        {
            get { return this._indexCurrentEvent; }
        }
    }
}
