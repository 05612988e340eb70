/*
 * Copies the view count, the project start and finish dates, and a task count from a
 * PribeVik.Project into read-only properties. The project object is not kept.
 */
using System;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class ProjectManagementDocumentInfo : DocumentInfo
    {
        private int _tasksCount;

        private DateTime _startDate;

        private DateTime _endDate;

        internal ProjectManagementDocumentInfo(PribeVik.Project project, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            // Views are what fill PagesCount here.
            PagesCount = project.Views.Count;

            StartDate = project.Get<DateTime>(PribeVik.Prj.StartDate);
            EndDate = project.Get<DateTime>(PribeVik.Prj.FinishDate);
            // Only direct children of the root task are counted; subtasks nested below them are
            // not included.
            TasksCount = project.RootTask.Children.Count;
        }

        public int TasksCount
        {
            get
            {
                return _tasksCount;
            }

            private set
            {
                _tasksCount = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            private set
            {
                _startDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            private set
            {
                _endDate = value;
            }
        }
    }
}
