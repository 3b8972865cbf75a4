/*
 * Compares relative directories by resolving both against one absolute base and comparing the
 * resulting AbsoluteDirectory values, so spellings that resolve alike count as equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SyncClientUpdater.FilePathing
{
    internal class RelativeDirectoryComparer : IEqualityComparer<RelativeDirectory>
    {
        public RelativeDirectoryComparer(AbsoluteDirectory relativeFrom)
        {
            RelativeFrom = relativeFrom;
        }

        private AbsoluteDirectory RelativeFrom { get; }

        public bool Equals(RelativeDirectory? x, RelativeDirectory? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null)
            {
                return false;
            }

            if (y is null)
            {
                return false;
            }

            // Example: with base '/root/', 'a/../b/' and 'b/' both resolve to '/root/b/';
            // GetHashCode hashes the same resolved value, keeping hashes consistent with equality.
            var lhs = RelativeFrom + x;
            var rhs = RelativeFrom + y;

            return lhs.Equals(rhs);
        }

        public int GetHashCode([DisallowNull] RelativeDirectory obj) =>
            (RelativeFrom + obj).GetHashCode();
    }
}
