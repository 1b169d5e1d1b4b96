-- The WBS database that WBSProject.aspx reads. start.sh makes App_Data/WBS.sdf from this script
-- with sqlite3. lType is the chart's E_CONSTRAINTTYPE (0 FS, 1 SS, 2 FF, 3 SF); lLagInterval its
-- E_INTERVAL (0 hour, 1 day, 2 month, 3 quarter).
CREATE TABLE tb_DorleRen (lTaskID INT PRIMARY KEY, sDescription NVARCHAR(100), sTaskType NCHAR(1), lDepth INT,
	dtStartDate DATETIME NULL, dtEndDate DATETIME NULL, bSummary BIT, bHasTasks BIT, fPercentCompleted REAL);
CREATE TABLE tb_DorleRen_Predecessors (lSuccessorTaskID INT, lPredecessorTaskID INT, lType INT, lLagFactor INT, lLagInterval INT);
INSERT INTO tb_DorleRen VALUES
	(1, 'Warehouse renovation', 'F', 0, '2024-03-04 00:00:00', '2024-05-31 00:00:00', 1, 1, 40),
	(2, 'Design', 'F', 1, '2024-03-04 00:00:00', '2024-03-29 00:00:00', 1, 1, 80),
	(3, 'Survey the site', 'A', 2, '2024-03-04 00:00:00', '2024-03-08 00:00:00', 0, 1, 100),
	(4, 'Draw the plans', 'A', 2, '2024-03-11 00:00:00', '2024-03-29 00:00:00', 0, 1, 60),
	(5, 'Building', 'F', 1, '2024-04-01 00:00:00', '2024-05-31 00:00:00', 1, 1, 10),
	(6, 'Demolition', 'A', 2, '2024-04-03 00:00:00', '2024-04-19 00:00:00', 0, 1, 25),
	(7, 'Permits on file', 'A', 2, '2024-04-01 00:00:00', '2024-04-05 00:00:00', 0, 0, 0),
	(8, 'Construction', 'A', 2, '2024-04-22 00:00:00', '2024-05-31 00:00:00', 0, 1, 5),
	(9, 'Handover', 'F', 0, '2024-06-03 00:00:00', '2024-06-14 00:00:00', 1, 1, 0),
	(10, 'Inspection', 'F', 1, '2024-06-03 00:00:00', '2024-06-14 00:00:00', 1, 1, 0),
	(11, 'Final walkthrough', 'A', 2, '2024-06-03 00:00:00', '2024-06-07 00:00:00', 0, 1, 0),
	(12, 'Snag list', 'A', 2, NULL, NULL, 0, 1, 0);
INSERT INTO tb_DorleRen_Predecessors VALUES
	(4, 3, 0, 0, 1),
	(6, 4, 0, 3, 1),
	(8, 6, 1, 0, 1),
	(11, 8, 0, 0, 1);
