/*
 * Tracks cached member types, each with a priority, and counts how many hold members, so that a
 * caller-supplied criterion can release member lists. Add, RemoveType, UpdatePriority and the
 * release pass all lock the priority dictionary, which GetPrioritiesLock also returns for outside
 * locking. UpdatePriority raises a flag before it takes the lock. A running release pass checks
 * that flag between types and returns early, leaving the rest for a later pass. LoadMembers reads
 * members from the file cache provider and gives them to the type.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	public class TypeMembersManager {
		/// <summary>
		/// Add and RemoveType skip types with MembersAreReleasedWithoutLock, while LoadMembers
		/// counts only those types.
		/// </summary>
		private int _TypeWithMembersCount;

		public int TypeWithMembersCount {
			get { return _TypeWithMembersCount; }
		}

		public int RegisteredTypeCount {
			get { return _Priorities == null ? 0 : _Priorities.Count; }
		}

		private IFileCacheProvider _FileCacheProvider;
		private bool _MembersIsAccessed;

		private Dictionary<ICachedMemberType, IPriority> _Priorities = new Dictionary<ICachedMemberType, IPriority>();

		public TypeMembersManager(IFileCacheProvider cacheFileSignatureProvider) {
			_FileCacheProvider = cacheFileSignatureProvider;
		}

		/// <summary>
		/// The count is reset and rebuilt during the walk. A type is released when it allows
		/// release and the criterion agrees, and its priority is reset first. Any other type is
		/// counted unless MembersAreReleasedWithoutLock is set. currentTime is read once in UTC
		/// ticks, so every type is judged against the same moment.
		/// </summary>
		public void ReleaseUnusedMembers(MembersReleaseCriteria shouldReleaseMembers) {
			lock (_Priorities) {
				_TypeWithMembersCount = 0;
				long currentTime = DateTime.UtcNow.Ticks;
				foreach (KeyValuePair<ICachedMemberType, IPriority> pair in _Priorities) {
					if (_MembersIsAccessed) {
						_MembersIsAccessed = false;
						return;
					}
					ICachedMemberType key = pair.Key;
					IPriority value = pair.Value;
					if (key.CanReleaseMembers() && shouldReleaseMembers(key, value, currentTime)) {
						if (value != null)
							value.ResetToDefault();
						// The flag is checked again before release, so an access that arrives
						// during the priority reset keeps that type's members.
						if (_MembersIsAccessed) {
							_MembersIsAccessed = false;
							return;
						}
						key.ReleaseMembers();
					}
					else if (!key.MembersAreReleasedWithoutLock)
						_TypeWithMembersCount++;
				}
			}
		}

		public void Add(ICachedMemberType type, IPriority start) {
			lock (_Priorities) {
				if (!type.MembersAreReleasedWithoutLock)
					_TypeWithMembersCount++;
				_Priorities[type] = start;
			}
		}

		public void UpdatePriority(ICachedMemberType type) {
			// The flag is raised before the lock, so a release pass that holds the lock sees it
			// and returns. It is cleared once the priority is updated.
			_MembersIsAccessed = true;
			lock (_Priorities) {
				if (_Priorities.ContainsKey(type))
					_Priorities[type].UpdatePriority();
				_MembersIsAccessed = false;
			}
		}

		public object GetPrioritiesLock() {
			return _Priorities;
		}

		/// <summary>
		/// Loads from the file cache outside the lock and counts the type as holding members unless it
		/// held them already; returns null when no cache provider was given.
		/// </summary>
		public IElementCollection LoadMembers(ICachedMemberType memberType) {
			if (_FileCacheProvider == null)
				return null;
			IElementCollection members = _FileCacheProvider.LoadMembers(memberType);
			if (memberType.MembersAreReleasedWithoutLock)
				_TypeWithMembersCount++;
			memberType.SetMembers(members);
			return members;
		}

		public void RemoveType(ICachedMemberType cachedType) {
			lock (_Priorities) {
				if (_Priorities.ContainsKey(cachedType)) {
					if (!cachedType.MembersAreReleasedWithoutLock)
						_TypeWithMembersCount--;
					_Priorities.Remove(cachedType);
				}
			}
		}
	}
}
