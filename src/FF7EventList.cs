/*
 * Holds one script as an ordered list of events, keeping byte addresses contiguous so that each
 * event starts where the previous one ends. It also keeps jump links consistent as events are
 * added, inserted, replaced or removed. Each event's Flags lists the Ids of events that jump to
 * it, and the mutating methods retarget those jumps through Id lookups. Replacing an event through
 * the indexer raises OnEncoding with its index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier
{
    public class FF7EventList : List<FF7EventObject>
    {
        public delegate void EncodingEventHandler( object sender, EncodingEventArgs e );
        /// <summary>
        /// Raised only by the indexer setter, after a replacement.
        /// </summary>
        public event EncodingEventHandler OnEncoding;

        private uint _length;
        private List<StrCall> _lstIsCalling;
        private List<StrCall> _lstCalledBy;

        public FF7EventList()
            : base()
        {
            this._length = 0;
            this._lstCalledBy = new List<StrCall>();
            this._lstIsCalling = new List<StrCall>();
        }

        public uint Length
        {
            get
            {
                // The total is recomputed by summing every event's Size on each read, so it tracks
                // later size changes; an empty list gives 0.
                this._length = 0;
                foreach( FF7EventObject _event in this )
                    this._length += _event.Size;

                return this._length;
            }
        }

        public List<StrCall> IsCalling
        {
            get { return this._lstIsCalling; }
            set { this._lstIsCalling = value; }
        }

        public List<StrCall> CalledBy
        {
            get { return this._lstCalledBy; }
            set { this._lstCalledBy = value; }
        }

        /// <summary>
        /// Hides List.Contains with a lookup by event Id rather than by reference.
        /// </summary>
        public new bool Contains( long pId )
        {
            if( IndexOf( pId ) < 0 )
                return false;
            return true;
        }

        public FF7EventObject Get( long pId )
        {
            int index = IndexOf( pId );
            if( index < 0 )
                return null;
            return this[index];
        }

        /// <summary>
        /// Searches for an object with the specified ID and returns the zero-based index of the first occurrence.
        /// </summary>
        /// <param name="pId">The ID to locate.</param>
        /// <returns></returns>
        public int IndexOf( long pId )
        {
            // FindIndex yields -1 when no event has that Id, which Contains and Get turn into
            // false and null.
            return base.FindIndex( delegate( FF7EventObject pObj )
            {
                return pObj.Id == pId;
            } );
        }

        /// <summary>
        /// Removes the element at the specified index, with the option to update the jumps to and from the removed event.
        /// </summary>
        /// <param name="pIndex">The zero-based index of the element to remove.</param>
        /// <param name="pUpdateJump">Whether the jump of the removed event should be released from its target.</param>
        /// <param name="pUpdateParents">Whether the events jumping to the removed one should be linked to the event following it, or to the end of the list.</param>
        public void RemoveAt( int pIndex, bool pUpdateJump, bool pUpdateParents )
        {
            // Valid indices run from 0 to Count - 1, so an empty list always throws.
            if( pIndex < 0 || pIndex > this.Count - 1 )
                throw new FF7Exception( "[FF7EventList:Insert] Index out of range!" );

            // OnRemove runs first, while the event is still listed. The shift that follows starts
            // at pIndex itself, so the removed event and every later one move back by its Size.
            this[pIndex].OnRemove();

            // on décale l'adresse de tous les events VIP
            for( int i = pIndex; i < this.Count; i++ )
                this[i].Address -= this[pIndex].Size;

            // Each parent listed in Flags is redirected to the next event, or set to null with
            // JumpToEnd when this was the last event. Nothing in the loop removes from Flags, so
            // the loop ends only if assigning Jump drops the parent's Id there.
            while( pUpdateParents && this[pIndex].Flags.Count > 0 )
            {
                long _parentId = this[pIndex].Flags[0];
                if( !this.Contains( _parentId ) )
                    throw new FF7Exception( "[RemoveAt] Illegal flag: this event is targeted by an unknown one!" );
                if( ((FF7EventObjectFlow)this.Get( _parentId )).Jump.Id != this[pIndex].Id )
                    throw new FF7Exception( "Wrong event?!" );

                ((FF7EventObjectFlow)this.Get( _parentId )).Jump = ( pIndex < this.Count - 1 ? this[pIndex + 1] : null );
                ((FF7EventObjectFlow)this.Get( _parentId )).JumpToEnd = ( pIndex < this.Count - 1 ? false : true );
            }
            // Params["Jump"] holds the target's Id, and only a positive value counts as a target.
            // The removed event's Id is taken off its target's Flags before its own Jump is
            // cleared.
            if( pUpdateJump && this[pIndex].Params.ContainsKey( "Jump" ) && this[pIndex].Params["Jump"] > 0 )
            {
                if( !this.Contains( this[pIndex].Params["Jump"] ) )
                    throw new FF7Exception( "Illegal Jump value!" );

                this.Get( this[pIndex].Params["Jump"] ).Flags.Remove( this[pIndex].Id );
                ((FF7EventObjectFlow)this[pIndex]).Jump = null;
            }
            // Removal comes last because every step above reads this[pIndex].
            base.RemoveAt( pIndex );
        }

        public void Remove( FF7EventObject pObj, bool pUpdateJump, bool pUpdateParents )
        {
            // An object not in the list gives an index of -1, which RemoveAt rejects with
            // FF7Exception.
            RemoveAt( this.IndexOf( pObj ), pUpdateJump, pUpdateParents );
        }

        public void Add( FF7EventObject pObj, bool pUpdateDestinationJumps )
        {
            // Ids must be unique within the list, and a duplicate throws before anything changes.
            if( this.Contains( pObj.Id ) )
                throw new FF7Exception( "This event already exists!" );

            pObj.CurrentScript = this;

            // Vip events keep their preset Address and skip CheckProperties. Other events are
            // placed right after the last one, so a last event at 0x10 with Size 3 puts the new
            // one at 0x13.
            if( !pObj.Vip )
            {
                if( this.Count > 0 )
                    pObj.Address = (ushort)( this[Count - 1].Address + this[Count - 1].Size );
                else
                    pObj.Address = 0;

                pObj.CheckProperties();
            }

            base.Add( pObj );
            // Once the event is listed, it leaves the static EventsAlone collection.
            FF7EventObject.EventsAlone.Remove( pObj );

            if( pUpdateDestinationJumps )
            {
                // Every flow event whose jump pointed past the end now targets the new event. The
                // cast assumes that any event with a Jump parameter is an FF7EventObjectFlow.
                foreach( FF7EventObject _event in this )
                {
                    if( _event.Params.ContainsKey( "Jump" ) && ((FF7EventObjectFlow)_event).JumpToEnd )
                    {
                        ((FF7EventObjectFlow)_event).Jump = pObj;
                        ((FF7EventObjectFlow)_event).JumpToEnd = false;
                    }
                }
            }
        }

        public void Add( FF7EventObject pObj )
        {
            Add( pObj, false );
        }

        public void Insert( int pIndex, FF7EventObject pObj, bool pUpdateParents )
        {
            // Inserting works only before an existing event: pIndex must be 0 to Count - 1, so
            // appending needs Add.
            if( pIndex < 0 || pIndex > this.Count - 1 )
                throw new FF7Exception( "[FF7EventList:Insert] Index out of range!" );

            if( this.Contains( pObj.Id ) )
                throw new FF7Exception( "This event already exists!" );

            pObj.CurrentScript = this;

            if( Count > 0 )
            {
                // The new event takes the displaced event's address, and that event and all later
                // ones move forward by the new Size. For example, inserting 3 bytes at 0x20 moves
                // the old event to 0x23.
                pObj.Address = this[pIndex].Address;
                // on décale l'adresse de tous les events VIP
                for( int i = pIndex; i < this.Count; i++ )
                    this[i].Address += pObj.Size;
            }
            else
                pObj.Address = 0;
            pObj.CheckProperties();
            // Events jumping to the displaced event are redirected to the inserted one. As in
            // RemoveAt, this loop needs the Jump assignment to empty Flags.
            while( pUpdateParents && this[pIndex].Flags.Count > 0 )
            {
                long _parentId = this[pIndex].Flags[0];
                if( !this.Contains( _parentId ) )
                    throw new FF7Exception( "[RemoveAt] Illegal flag: this event is targeted by an unknown one!" );
                if( ((FF7EventObjectFlow)this.Get( _parentId )).Jump.Id != this[pIndex].Id )
                    throw new FF7Exception( "Wrong event?!" );

                ((FF7EventObjectFlow)this.Get( _parentId )).Jump = pObj;
            }

            base.Insert( pIndex, pObj );
            FF7EventObject.EventsAlone.Remove( pObj );
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="pIndex">The zero-based index of the element to get or set.</param>
        public new FF7EventObject this[int pIndex]
        {
            get { return base[pIndex]; }
            // The indexer is declared with new, so a list used through a List<FF7EventObject>
            // reference sets items through the base indexer and skips the bookkeeping below.
            set
            {
                if( pIndex < 0 || pIndex > this.Count - 1 )
                    throw new FF7Exception( "[FF7EventList:Insert] Index out of range!" );

                if( this.Contains( value.Id ) )
                    throw new FF7Exception( "Event [" + value + "] already exists in the script!" );

                value.CurrentScript = this;
                // The replacement takes the old address, and each later event shifts by the size
                // difference. For example, an old Size of 3 and a new Size of 5 move the later
                // events forward by 2.
                value.Address = this[pIndex].Address;

                // on décale l'adresse de tous les events VIP
                for( int i = pIndex + 1; i < this.Count; i++ )
                {
                    this[i].Address -= this[pIndex].Size;
                    this[i].Address += value.Size;

                    // Each event that jumps to a shifted event has EncodeData run again, since its
                    // target's address changed. The replacement and the old event itself are
                    // skipped.
                    List<long> _flags = this[i].Flags;
                    for( int j = 0; j < _flags.Count; j++ )
                    {
                        long _parentId = _flags[j];
                        if( _parentId == value.Id )
                            continue;

                        if( !this.Contains( _parentId ) )
                            throw new FF7Exception( "Event [" + _parentId + "] doesn't exist in the script!" );

                        int _index = this.IndexOf( _parentId );
                        if( this[_index].Id != this[pIndex].Id )
                            this[_index].EncodeData();
                    }
                }

                value.CheckProperties();
                // Events jumping to the old event now target the replacement. The loop ends only
                // if the Jump assignment empties the old event's Flags.
                while( this[pIndex].Flags.Count > 0 )
                {
                    long _parentId = this[pIndex].Flags[0];
                    if( !this.Contains( _parentId ) )
                        throw new FF7Exception( "Event [" + _parentId + "] doesn't exist in the script!" );
                    if( ((FF7EventObjectFlow)this.Get( _parentId )).Jump.Id != this[pIndex].Id )
                        throw new FF7Exception( "Wrong event?!" );

                    ((FF7EventObjectFlow)this.Get( _parentId )).Jump = value;
                }
                // The old event's own target drops the old Id, and records the new one when the
                // replacement jumps there too, so its Flags stay matched.
                if( this[pIndex].Params.ContainsKey( "Jump" ) && this[pIndex].Params["Jump"] > 0 )
                {
                    if( !this.Contains( this[pIndex].Params["Jump"] ) )
                        throw new FF7Exception( "Illegal Jump value!" );

                    this.Get( this[pIndex].Params["Jump"] ).Flags.Remove( this[pIndex].Id );
                    if( value.Params.ContainsKey( "Jump" ) && value.Params["Jump"] == this[pIndex].Params["Jump"] )
                        this.Get( this[pIndex].Params["Jump"] ).Flags.Add( value.Id );
                }

                base[pIndex] = value;
                FF7EventObject.EventsAlone.Remove( value );

                // Subscribers get the replaced index only after the new event is in place.
                if( OnEncoding != null )
                    OnEncoding( this, new EncodingEventArgs( pIndex ) );
            }
        }
    }
}
