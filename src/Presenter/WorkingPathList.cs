namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    using TorvaZa.SolviTo.FTACommon;


	/// <summary>
	/// Custom performance for a List derived classes, Path.
	/// </summary>
	internal class WorkingPathList : PathList
	{
		/// <summary>Constructor to create an empty WorkingPathList object.</summary>
		/// <remarks>Add PathElement objects to populate a usable list.</remarks>
		public WorkingPathList()
		{
		}

		/// <summary>Constructor - share the data from item to initialize this instance.</summary>
		/// <param name="pathList">Source of data to initialize this instance</param>
		public WorkingPathList(PathList pathList)
		{
			// The base version is copied before the elements so the working list reports the same
			// version as its source.
			this.BaseVersion = pathList.BaseVersion;
			// Element types other than local or server are skipped, so they are lost in the
			// working copy.
			foreach (PathElement pathElement in pathList)
			{
				if (pathElement is PathElementLocal)
				{
					// Local elements are shared with the source list, not copied.
					base.Add(pathElement);
				}
				else if (pathElement is PathElementServer)
				{
					// Server elements are rebuilt as working elements so they can match alternate
					// names and addresses.
					WorkingPathElement workingPath = new WorkingPathElement(pathElement.Text, pathElement.Selected);
					base.Add(workingPath);
				}
			}
		}

        /// <summary>
        /// Retrieves a standard PathList with any WorkingPathElements converted back to PathElementServers.
        /// </summary>
        /// <returns></returns>
        public PathList GetPathList()
        {
            // A fresh list is built so callers get plain PathElementServer objects with no
            // alternate name data.
            PathList output = new PathList();
            output.BaseVersion = this.BaseVersion;
            foreach (PathElement element in this)
            {
                if (element is WorkingPathElement)
                {
                    // Working elements go back as new server elements; all other elements are
                    // passed through as the same instance.
                    output.Add(new PathElementServer(element.Text, element.Selected));
                }
                else
                {
                    output.Add(element);
                }
            }
            return output; 
        }
	}
}
