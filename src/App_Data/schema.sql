CREATE TABLE admin (user_id INTEGER PRIMARY KEY AUTOINCREMENT, first_name TEXT, last_name TEXT, username TEXT, password TEXT, email TEXT, profile_image TEXT);
CREATE TABLE subject (subject_id INTEGER PRIMARY KEY AUTOINCREMENT, subject_name TEXT, subject_info TEXT, active INTEGER DEFAULT 1);
CREATE TABLE faculty (user_id INTEGER PRIMARY KEY AUTOINCREMENT, fk_subject_id INTEGER, first_name TEXT, last_name TEXT, username TEXT, password TEXT, email TEXT, qualification TEXT, gender TEXT, profile_image TEXT, active INTEGER DEFAULT 1);
CREATE TABLE users (user_id INTEGER PRIMARY KEY AUTOINCREMENT, first_name TEXT, last_name TEXT, username TEXT, password TEXT, email TEXT, gender TEXT, profile_image TEXT, active INTEGER DEFAULT 1);
-- the administrator to sign in with: admin / admin123 (upper-case MD5 hex)
INSERT INTO admin (first_name, last_name, username, password, email, profile_image) VALUES ('Site', 'Administrator', 'admin', '0192023A7BBD73250516F069DF18B500', 'admin@school.local', 'images/male.jpg');
