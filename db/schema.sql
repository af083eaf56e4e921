-- The WEBADMIN database of the addendum notices: run as MariaDB's root; it starts the database anew.
DROP DATABASE IF EXISTS webadmin;
CREATE DATABASE webadmin CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'webadmin'@'127.0.0.1' IDENTIFIED BY 'webadmin';
GRANT ALL PRIVILEGES ON webadmin.* TO 'webadmin'@'127.0.0.1';
USE webadmin;

-- The notices addressed to a group.
CREATE TABLE tbl_AddendumNotice (
    NoticeID INT AUTO_INCREMENT PRIMARY KEY,
    GroupID VARCHAR(50) NOT NULL,
    NoticeTitle VARCHAR(200) NOT NULL,
    NoticeText TEXT NOT NULL,
    ActionOnReject TINYINT NOT NULL DEFAULT 0,      -- 0: none, 1: the user is logged off
    ShowCheckBox TINYINT NOT NULL DEFAULT 0,        -- 1: the user ticks the box before accepting
    CheckBoxLabel VARCHAR(500) NOT NULL DEFAULT '',
    LogOffMessage VARCHAR(500) NOT NULL DEFAULT ''
);

-- Each user's status of a notice.
CREATE TABLE tbl_AddendumNoticeStatus (
    UserID VARCHAR(50) NOT NULL,
    GroupID VARCHAR(50) NOT NULL,
    NoticeID INT NOT NULL,
    Status TINYINT NOT NULL,                        -- 1: accepted, 0: rejected
    ClientIP VARCHAR(50) NOT NULL,
    Remarks VARCHAR(500) NOT NULL DEFAULT '',
    FromProduct TINYINT NOT NULL,                   -- AddendumNoticeProducts: 0 WEBADMIN, 1 MOBILE
    StatusTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (UserID, NoticeID)
);

DELIMITER //

-- Stores a user's status of a notice: no result set on success, a one-row message on failure.
CREATE PROCEDURE stp_NoticeStatus(IN p_Mode VARCHAR(1), IN p_UserID VARCHAR(50), IN p_GroupID VARCHAR(50),
    IN p_NoticeID INT, IN p_ClientIP VARCHAR(50), IN p_Remarks VARCHAR(500), IN p_Status TINYINT, IN p_FromProduct TINYINT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM tbl_AddendumNotice WHERE NoticeID = p_NoticeID AND GroupID = p_GroupID) THEN
        SELECT 'No such notice for the group' AS Message;
    ELSE
        INSERT INTO tbl_AddendumNoticeStatus (UserID, GroupID, NoticeID, Status, ClientIP, Remarks, FromProduct)
        VALUES (p_UserID, p_GroupID, p_NoticeID, p_Status, p_ClientIP, p_Remarks, p_FromProduct)
        ON DUPLICATE KEY UPDATE Status = p_Status, ClientIP = p_ClientIP, Remarks = p_Remarks,
            FromProduct = p_FromProduct, StatusTime = CURRENT_TIMESTAMP;
    END IF;
END //

-- The notices of the group that the user has not accepted, as one row of |-joined lists in one order.
-- p_ActionOnRejectType (AddendumNotice_ActionOnRejectType): -1 lists all, else only the notices of that action.
CREATE PROCEDURE stp_GetAcceptedNoticeStatus(IN p_UserID VARCHAR(50), IN p_GroupID VARCHAR(50), IN p_ActionOnRejectType INT)
BEGIN
    SET SESSION group_concat_max_len = 1048576;
    SELECT GROUP_CONCAT(n.NoticeText ORDER BY n.NoticeID SEPARATOR '|') AS `Notice List`,
           GROUP_CONCAT(CAST(n.NoticeID AS CHAR) ORDER BY n.NoticeID SEPARATOR '|') AS `Notice ID List`,
           GROUP_CONCAT(n.NoticeTitle ORDER BY n.NoticeID SEPARATOR '|') AS `Notice Title List`,
           GROUP_CONCAT(CAST(n.ActionOnReject AS CHAR) ORDER BY n.NoticeID SEPARATOR '|') AS `ActionOnRejectList`,
           GROUP_CONCAT(CAST(n.ShowCheckBox AS CHAR) ORDER BY n.NoticeID SEPARATOR '|') AS `ShowCheckBoxList`,
           GROUP_CONCAT(n.CheckBoxLabel ORDER BY n.NoticeID SEPARATOR '|') AS `CheckBoxLabelList`,
           GROUP_CONCAT(n.LogOffMessage ORDER BY n.NoticeID SEPARATOR '|') AS `LogOffMessageList`
    FROM tbl_AddendumNotice n
    WHERE n.GroupID = p_GroupID
      AND (p_ActionOnRejectType = -1 OR n.ActionOnReject = p_ActionOnRejectType)
      AND NOT EXISTS (SELECT 1 FROM tbl_AddendumNoticeStatus s
                      WHERE s.UserID = p_UserID AND s.NoticeID = n.NoticeID AND s.Status = 1);
END //

DELIMITER ;
