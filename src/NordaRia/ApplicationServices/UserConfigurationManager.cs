/*
 * Raises ten profile events: four Profile events (saved, saving, reset, resetting) and six
 * CurrentProfile events, which add changing and changed. Internal Fire methods invoke the matching
 * delegate field. Each public event's add and remove keep that field in step with reactorAddRef
 * and reactorRelease calls that carry the event's flag. A removal calls reactorRelease only when
 * the field actually changed, so one subscriber's adds and removes stay balanced. The class
 * derives from MarshalByRefObject, so callers in another application domain reach it by reference.
 */
using System;

namespace NordaRia.ApplicationServices
{
	public sealed partial class UserConfigurationManager : MarshalByRefObject
    {
        /// <summary>
        /// Raw native pointer, not tracked by the garbage collector; it starts null.
        /// </summary>
        private unsafe CProfileMgrReactorImpl* m_profileMgrReactor;

		/// <summary>
		/// Private, so only members of this class can create instances; storing null matches the
		/// field's default value.
		/// </summary>
		private unsafe UserConfigurationManager()
		{
			m_profileMgrReactor = default(CProfileMgrReactorImpl*);
		}

		/// <summary>
		/// Every Fire method follows this shape. A null field means no subscriber, so raising is
		/// skipped. Otherwise all attached handlers run synchronously in subscription order on the
		/// caller's thread, and an exception from one stops the remaining handlers and reaches the
		/// caller.
		/// </summary>
		internal void FireCurrentProfileSaved(ProfileEventArgs e)
		{
			if (currentProfileSavedEvent != null)
			{
				currentProfileSavedEvent(this, e);
			}
		}

		/// <summary>
		/// Paired with CurrentProfileChanged below; the two use separate fields, so a handler
		/// attached to one is not invoked by the other's Fire method.
		/// </summary>
		internal void FireCurrentProfileChanging(ProfileEventArgs e)
		{
			if (currentProfileChangingEvent != null)
			{
				currentProfileChangingEvent(this, e);
			}
		}

		internal void FireCurrentProfileSaving(ProfileEventArgs e)
		{
			if (currentProfileSavingEvent != null)
			{
				currentProfileSavingEvent(this, e);
			}
		}

		internal void FireProfileReset(ProfileEventArgs e)
		{
			if (profileResetEvent != null)
			{
				profileResetEvent(this, e);
			}
		}

		internal void FireCurrentProfileReset(ProfileEventArgs e)
		{
			if (currentProfileResetEvent != null)
			{
				currentProfileResetEvent(this, e);
			}
		}

		internal void FireProfileResetting(ProfileEventArgs e)
		{
			if (profileResettingEvent != null)
			{
				profileResettingEvent(this, e);
			}
		}

		internal void FireCurrentProfileResetting(ProfileEventArgs e)
		{
			if (currentProfileResettingEvent != null)
			{
				currentProfileResettingEvent(this, e);
			}
		}

		internal void FireCurrentProfileChanged(ProfileEventArgs e)
		{
			if (currentProfileChangedEvent != null)
			{
				currentProfileChangedEvent(this, e);
			}
		}

		internal void FireProfileSaving(ProfileEventArgs e)
		{
			if (profileSavingEvent != null)
			{
				profileSavingEvent(this, e);
			}
		}

		internal void FireProfileSaved(ProfileEventArgs e)
		{
			if (profileSavedEvent != null)
			{
				profileSavedEvent(this, e);
			}
		}

        /// <summary>
        /// Each field backs one event below. It stays null until that event's first handler is
        /// added, and becomes null again after its last handler is removed.
        /// </summary>
        private ProfileEventHandler currentProfileSavedEvent;

        private ProfileEventHandler currentProfileChangingEvent;

        private ProfileEventHandler currentProfileSavingEvent;

        private ProfileEventHandler profileResetEvent;

        private ProfileEventHandler currentProfileResetEvent;

        private ProfileEventHandler profileResettingEvent;

        private ProfileEventHandler currentProfileResettingEvent;

        private ProfileEventHandler currentProfileChangedEvent;

        private ProfileEventHandler profileSavingEvent;

        private ProfileEventHandler profileSavedEvent;

        /// <summary>
        /// Every accessor pairs the delegate change with a reactor call: reactorAddRef on add and
        /// reactorRelease on a remove that takes a handler out. Each event passes its own flag. The
        /// flags are single bits from 2 to 1024, so no two events share a bit. A new event needs an
        /// unused power of two, and its add and remove must pass the same value.
        /// </summary>
        public event ProfileEventHandler ProfileSaved
        {
            add
            {
                // Combine appends value to the end of the list, so subscribing the same handler
                // twice makes it run twice per raise.
                profileSavedEvent = (ProfileEventHandler)Delegate.Combine(profileSavedEvent, value);
                reactorAddRef(2);
            }
            remove
            {
                // The snapshot is taken first because Remove returns a new delegate when it
                // removes something; comparing against the snapshot is how this accessor learns
                // whether value was subscribed.
                ProfileEventHandler previous = profileSavedEvent;
                profileSavedEvent = (ProfileEventHandler)Delegate.Remove(profileSavedEvent, value);
                // Worked case: the list [A, A, B] with A removed gives [A, B], since Remove drops
                // the last occurrence, and one reactorRelease(2) follows. Removing C, which was
                // never added, returns the same list and releases nothing.
                if (profileSavedEvent != previous)
                    reactorRelease(2);
            }
        }

        public event ProfileEventHandler ProfileSaving
        {
            add
            {
                profileSavingEvent = (ProfileEventHandler)Delegate.Combine(profileSavingEvent, value);
                reactorAddRef(4);
            }
            remove
            {
                ProfileEventHandler previous = profileSavingEvent;
                profileSavingEvent = (ProfileEventHandler)Delegate.Remove(profileSavingEvent, value);
                // Removing the only handler leaves the field null, which differs from the
                // snapshot, so the release still runs and the event returns to its empty state.
                if (profileSavingEvent != previous)
                    reactorRelease(4);
            }
        }

        public event ProfileEventHandler ProfileReset
        {
            add
            {
                profileResetEvent = (ProfileEventHandler)Delegate.Combine(profileResetEvent, value);
                reactorAddRef(8);
            }
            remove
            {
                ProfileEventHandler previous = profileResetEvent;
                profileResetEvent = (ProfileEventHandler)Delegate.Remove(profileResetEvent, value);
                // Removing null leaves the field as it was, so no reactorRelease(8) call is made.
                if (profileResetEvent != previous)
                    reactorRelease(8);
            }
        }

        public event ProfileEventHandler ProfileResetting
        {
            add
            {
                profileResettingEvent = (ProfileEventHandler)Delegate.Combine(profileResettingEvent, value);
                reactorAddRef(16);
            }
            remove
            {
                ProfileEventHandler previous = profileResettingEvent;
                profileResettingEvent = (ProfileEventHandler)Delegate.Remove(profileResettingEvent, value);
                if (profileResettingEvent != previous)
                    reactorRelease(16);
            }
        }

        public event ProfileEventHandler CurrentProfileSaved
        {
            add
            {
                // The current-profile events use the flags 32, 64, 128, 256, 512 and 1024; the
                // profile events use 2 through 16.
                currentProfileSavedEvent = (ProfileEventHandler)Delegate.Combine(currentProfileSavedEvent, value);
                reactorAddRef(32);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileSavedEvent;
                currentProfileSavedEvent = (ProfileEventHandler)Delegate.Remove(currentProfileSavedEvent, value);
                if (currentProfileSavedEvent != previous)
                    reactorRelease(32);
            }
        }

        public event ProfileEventHandler CurrentProfileSaving
        {
            add
            {
                currentProfileSavingEvent = (ProfileEventHandler)Delegate.Combine(currentProfileSavingEvent, value);
                reactorAddRef(64);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileSavingEvent;
                currentProfileSavingEvent = (ProfileEventHandler)Delegate.Remove(currentProfileSavingEvent, value);
                // Delegate inequality here compares invocation lists, so any removal that shortens
                // the list is detected.
                if (currentProfileSavingEvent != previous)
                    reactorRelease(64);
            }
        }

        public event ProfileEventHandler CurrentProfileReset
        {
            add
            {
                // CurrentProfileReset is raised only by FireCurrentProfileReset. Subscribing here
                // does not deliver ProfileReset, which keeps its own field and flag 8.
                currentProfileResetEvent = (ProfileEventHandler)Delegate.Combine(currentProfileResetEvent, value);
                reactorAddRef(128);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileResetEvent;
                currentProfileResetEvent = (ProfileEventHandler)Delegate.Remove(currentProfileResetEvent, value);
                if (currentProfileResetEvent != previous)
                    reactorRelease(128);
            }
        }

        public event ProfileEventHandler CurrentProfileResetting
        {
            add
            {
                currentProfileResettingEvent = (ProfileEventHandler)Delegate.Combine(currentProfileResettingEvent, value);
                reactorAddRef(256);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileResettingEvent;
                currentProfileResettingEvent = (ProfileEventHandler)Delegate.Remove(currentProfileResettingEvent, value);
                if (currentProfileResettingEvent != previous)
                    reactorRelease(256);
            }
        }

        public event ProfileEventHandler CurrentProfileChanged
        {
            add
            {
                // All ten flags together sum to 2046, that is 2 through 1024; the value 1 and
                // values from 2048 upward are unused by these events.
                currentProfileChangedEvent = (ProfileEventHandler)Delegate.Combine(currentProfileChangedEvent, value);
                reactorAddRef(512);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileChangedEvent;
                currentProfileChangedEvent = (ProfileEventHandler)Delegate.Remove(currentProfileChangedEvent, value);
                if (currentProfileChangedEvent != previous)
                    reactorRelease(512);
            }
        }

        public event ProfileEventHandler CurrentProfileChanging
        {
            add
            {
                currentProfileChangingEvent = (ProfileEventHandler)Delegate.Combine(currentProfileChangingEvent, value);
                reactorAddRef(1024);
            }
            remove
            {
                ProfileEventHandler previous = currentProfileChangingEvent;
                currentProfileChangingEvent = (ProfileEventHandler)Delegate.Remove(currentProfileChangingEvent, value);
                // When value is itself a multicast of several handlers, Remove takes them out only
                // if they appear as one consecutive run in the list. Otherwise the field stays the
                // same and no release for 1024 happens.
                if (currentProfileChangingEvent != previous)
                    reactorRelease(1024);
            }
        }
	}
}
